/*
 * Runs a caller-supplied DoWork handler on a BackgroundWorker, once or repeatedly on a
 * DispatcherTimer, with an optional timeout that requests cancellation. StartJob lazily creates
 * the interval and timeout timers, starts a run if the worker is idle, then starts the interval
 * timer. Each run restarts the timeout timer, and completion stops it. Progress and completion are
 * re-raised with the Job as sender. Cancellation only sets CancellationPending, so the supplied
 * handler must check it to stop early.
 */
using System;
using System.Windows.Threading;
using System.ComponentModel;

namespace myBoard.Framework.Jobs
{
    /// <summary>
    /// Represents a unit of work
    /// You can provide a codeToExecute to perform what ever you want
    /// </summary>
    public class Job
    {
        private BackgroundWorker _bgWorker;
        private DoWorkEventHandler _codeToExecute;
        /// <summary>
        /// A zero TimeSpan means no repetition; StartJob compares against new TimeSpan() to decide.
        /// </summary>
        private TimeSpan _interval;
        /// <summary>
        /// A zero TimeSpan means no timeout, so the timeout timer is never created.
        /// </summary>
        private TimeSpan _timeout;
        /// <summary>
        /// Both timers are created on the first StartJob call and reused by later calls.
        /// </summary>
        private DispatcherTimer _jobTimer;
        private DispatcherTimer _timeoutTimer;
        private Object _workerArg;
        private string _name;
        /// <summary>
        /// These delegates pass the Job rather than the BackgroundWorker as sender.
        /// </summary>
        public delegate void OnProgressChanged(Job sender, ProgressChangedEventArgs progressArgs);
        public delegate void OnRunWorkerCompleted(Job sender, RunWorkerCompletedEventArgs args);
        public event OnProgressChanged ProgressChanged;
        public event OnRunWorkerCompleted RunWorkerCompleted;

        public string Name
        {
            get { return _name; }
        }

        public BackgroundWorker BgWorker
        {
            get { return _bgWorker; }
            set { _bgWorker = value; }
        }

        /// <summary>
        /// Provides no argument
        /// Provides no interval
        /// Provides no timeout
        /// </summary>
        public Job(String name, DoWorkEventHandler codeToExecute)
        {
            Init(name, codeToExecute, null, new TimeSpan(), new TimeSpan());
        }

        /// <summary>
        /// Provides an argument
        /// Does not set an interval
        /// Provides no timeout
        /// </summary>
        public Job(String name, DoWorkEventHandler codeToExecute, Object arg)
        {
            Init(name, codeToExecute, arg, new TimeSpan(), new TimeSpan());
        }

        /// <summary>
        /// Provides an argument
        /// Provides an interval
        /// Provides no timeout
        /// </summary>
        public Job(String name, DoWorkEventHandler codeToExecute, Object arg, TimeSpan interval)
        {
            Init(name, codeToExecute, arg, interval, new TimeSpan());
        }

        /// <summary>
        /// Provides an argument
        /// Provides an interval
        /// Provides a timeout
        /// </summary>
        public Job(String name, DoWorkEventHandler codeToExecute, Object arg, TimeSpan interval, TimeSpan timeout)
        {
            Init(name, codeToExecute, arg, interval, timeout);
        }

        private void Init(String name, DoWorkEventHandler codeToExecute, Object arg, TimeSpan interval, TimeSpan timeout)
        {
            _codeToExecute = codeToExecute;
            _interval = interval;
            _timeout = timeout;
            _name = name;
            _workerArg = arg;
            _bgWorker = new BackgroundWorker();
            // Required because Abort calls CancelAsync, which throws when cancellation is
            // unsupported.
            _bgWorker.WorkerSupportsCancellation = true;
            // Required for the handler to call ReportProgress without an exception.
            _bgWorker.WorkerReportsProgress = true;
        }

        private void StartBackgroundWorker()
        {
            // The timeout is counted from the start of each run, not from StartJob.
            if (_timeoutTimer != null)
                _timeoutTimer.Start();

            // Removing before adding keeps each handler attached once, however many runs occur;
            // otherwise repeated runs would execute the work several times.
            _bgWorker.DoWork -= new DoWorkEventHandler(_codeToExecute);
            _bgWorker.DoWork += new DoWorkEventHandler(_codeToExecute);

            _bgWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            _bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            _bgWorker.ProgressChanged -= new ProgressChangedEventHandler(BgWorker_ProgressChanged);
            _bgWorker.ProgressChanged += new ProgressChangedEventHandler(BgWorker_ProgressChanged); 

            _bgWorker.RunWorkerAsync(_workerArg);
        }

        private void BgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
                ProgressChanged(this, e);
        }

        public void StartJob(){
            // For example, a 5-second interval creates a timer ticking every 5 seconds, and a zero
            // interval gives a single run.
            if (_interval != new TimeSpan()){
                if (_jobTimer == null){
                    _jobTimer = new DispatcherTimer();
                    _jobTimer.Interval = _interval;
                    _jobTimer.Tick += new EventHandler(JobTimer_Tick);
                }
            }
            if (_timeout != new TimeSpan()){
                if (_timeoutTimer == null){
                    _timeoutTimer = new DispatcherTimer();
                    _timeoutTimer.Interval = _timeout;
                    _timeoutTimer.Tick += new EventHandler(JobTimeoutTimer_Tick);
                }
            }

            // Calling StartJob while a run is active starts no second run but still starts the
            // interval timer.
            if (!_bgWorker.IsBusy)
                StartBackgroundWorker();

            if (_jobTimer!= null)
                _jobTimer.Start();
        }

        /// <summary>
        /// Stops only the timers; a run already in progress continues until it completes.
        /// </summary>
        public void StopJob()
        {
            if (_jobTimer != null)
                _jobTimer.Stop();
            if (_timeoutTimer != null)
                _timeoutTimer.Stop();
        }

        private void Abort()
        {
            if (_bgWorker != null)
                _bgWorker.CancelAsync();
        }

        private void JobTimer_Tick(object sender, EventArgs e)
        {
            // If the previous run is still going when the interval elapses, it is asked to cancel.
            if (_bgWorker.IsBusy)
                Abort();

            // IsBusy stays true until the cancelled run completes, so the new run usually starts
            // on a later tick.
            if (!_bgWorker.IsBusy)
                StartBackgroundWorker();
        }

        private void JobTimeoutTimer_Tick(object sender, EventArgs e)
        {
            Abort();
        }        

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stopping here prevents a timeout from firing against the next run.
            if (_timeoutTimer != null)
                _timeoutTimer.Stop();
            if (RunWorkerCompleted != null)
                RunWorkerCompleted(this, e);
        }
    }
}
