/*
 * Runs a caller-supplied DoWork handler on a BackgroundWorker, either once or repeatedly, with an
 * optional time limit on each run. StartJob creates a repeat DispatcherTimer when an interval is
 * set and a timeout DispatcherTimer when a timeout is set, then starts a run if the worker is
 * idle. A repeat tick cancels a busy run or starts a new one. A timeout tick only requests
 * cancellation, so the handler must check CancellationPending to stop. Progress and completion
 * events are raised again with the Job as sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;


namespace myBoard.Tools.Jobs
{   
    public class Job
    {
        private BackgroundWorker _bgWorker;
        private DoWorkEventHandler _codeToExecute;
        /// <summary>
        /// Zero means no repeat timer is created, so each StartJob call gives a single run.
        /// </summary>
        private TimeSpan _interval;
        /// <summary>
        /// Zero means no timeout timer is created, so runs are never cancelled for time.
        /// </summary>
        private TimeSpan _timeout;
        private DispatcherTimer _jobTimer;
        private DispatcherTimer _timeoutTimer;
        private string _name;
        private object _workerArg;

        public delegate void OnProgressChanged(Job sender, ProgressChangedEventArgs progressArgs);
        public event OnProgressChanged ProgressChanged;

        public delegate void OnRunWorkerCompleted(Job sender, RunWorkerCompletedEventArgs args);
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
               

        public Job(string name, DoWorkEventHandler codeToExecute)
        {
            Init(name, codeToExecute, null, TimeSpan.Zero, TimeSpan.Zero);
        }
        public Job(string name, DoWorkEventHandler codeToExecute, object arg)
        {
            Init(name, codeToExecute, arg, TimeSpan.Zero, TimeSpan.Zero);
        }
        public Job(string name, DoWorkEventHandler codeToExecute, object arg, TimeSpan interval)
        {
            Init(name, codeToExecute, arg, interval, TimeSpan.Zero);
        }
        public Job(string name, DoWorkEventHandler codeToExecute, object arg, TimeSpan interval, TimeSpan timeout)
        {
            Init(name, codeToExecute, arg, interval, timeout);
        }

       
        /// <summary>
        /// Cancellation is enabled so timeouts can call CancelAsync, and progress is enabled so the
        /// handler can call ReportProgress.
        /// </summary>
        private void Init(string name, DoWorkEventHandler codeToExecute, object arg, TimeSpan interval, TimeSpan timeout)
        {
            _codeToExecute = codeToExecute;
            _interval = interval;
            _timeout = timeout;
            _name = name;
            _workerArg = arg;

            _bgWorker = new BackgroundWorker();
            _bgWorker.WorkerSupportsCancellation = true;
            _bgWorker.WorkerReportsProgress = true;
        }

        private void StartBackgroundWorker()
        {
            if (_timeoutTimer != null)
                _timeoutTimer.Start();

            // This method runs again on every repeat tick. Removing each handler before adding it
            // keeps exactly one subscription.
            _bgWorker.DoWork -= _codeToExecute;
            _bgWorker.DoWork += _codeToExecute;           
            
            _bgWorker.RunWorkerCompleted -= bw_RunWorkerCompleted;
            _bgWorker.RunWorkerCompleted += bw_RunWorkerCompleted;

            _bgWorker.ProgressChanged -= BgWorker_ProgressChanged;
            _bgWorker.ProgressChanged += BgWorker_ProgressChanged;

            _bgWorker.RunWorkerAsync(_workerArg);
        }

        private void BgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
                ProgressChanged(this, e);
        }

        public void StartJob()
        {            
            if (_interval != TimeSpan.Zero)
            {
                // The timers are built only on the first StartJob call, so later calls reuse the
                // values given at construction.
                if (_jobTimer == null)
                {
                    _jobTimer = new DispatcherTimer();
                    _jobTimer.Interval = _interval;
                    _jobTimer.Tick += JobTimer_Tick;
                }   
            }

            if (_timeout != TimeSpan.Zero)
            {
                if (_timeoutTimer == null)
                {
                    _timeoutTimer = new DispatcherTimer();
                    _timeoutTimer.Interval = _timeout;
                    _timeoutTimer.Tick += JobTimeoutTimer_Tick;
                }               
            }

            // RunWorkerAsync throws on a busy worker, so calling StartJob while a run is active
            // starts no second run.
            if (!_bgWorker.IsBusy)
                StartBackgroundWorker();

            if (_jobTimer != null)
                _jobTimer.Start();
        }

        /// <summary>
        /// Only the timers stop. A run already in progress continues until its handler returns.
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
            // CancelAsync only sets CancellationPending, and IsBusy stays true until the handler
            // returns. A tick that finds the worker busy therefore usually just requests
            // cancellation, and a later tick starts the next run.
            if (_bgWorker.IsBusy)            
                Abort();
                        
            if (!_bgWorker.IsBusy)
                StartBackgroundWorker();
        }

        private void JobTimeoutTimer_Tick(object sender, EventArgs e)
        {         
            Abort();
        }

        /// <summary>
        /// This runs for finished, cancelled and failed runs alike. Stopping the timeout timer here
        /// keeps a pending timeout from cancelling the next run.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_timeoutTimer != null)
                _timeoutTimer.Stop();

            if (RunWorkerCompleted != null)
                RunWorkerCompleted(this, e);
        }
    }
}
