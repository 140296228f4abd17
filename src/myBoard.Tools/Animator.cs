using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace myBoard.Tools
{
    /// <summary>
    /// Moves each element's value from its StartValue to its EndValue over the duration, one
    /// step per frame on a DispatcherTimer.
    /// </summary>
    public class Animator
    {
        public delegate void OnNewValue(List<MotionElement> elements);
        public delegate void OnAnimationCompleted(List<MotionElement> elements);

        public event OnNewValue NewValue;
        public event OnAnimationCompleted AnimationCompleted;

        private static readonly TimeSpan _frameInterval = TimeSpan.FromMilliseconds(20);
        private TimeSpan _duration;
        private List<MotionElement> _elements = new List<MotionElement>();
        private DispatcherTimer _timer;
        private int _stepsCount;
        private int _currentStep;

        public List<MotionElement> Elements
        {
            get { return _elements; }
        }

        public Animator(TimeSpan duration)
        {
            _duration = duration;
        }

        /// <summary>
        /// Computes every element's steps and starts the ticks. Called while running, it begins
        /// again with the elements now in the list.
        /// </summary>
        public void Start()
        {
            _stepsCount = Math.Max(1, (int)(_duration.Ticks / _frameInterval.Ticks));
            foreach (MotionElement element in _elements)
            {
                element.Steps.Clear();
                for (int i = 1; i <= _stepsCount; i++)
                    element.Steps.Add(element.StartValue + (element.EndValue - element.StartValue) * i / _stepsCount);
            }
            _currentStep = 0;

            if (_timer == null)
            {
                _timer = new DispatcherTimer();
                _timer.Interval = _frameInterval;
                _timer.Tick += new EventHandler(Timer_Tick);
            }
            _timer.Stop();
            _timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // A tick already queued when the timer stopped is dropped.
            if (!_timer.IsEnabled)
                return;
            foreach (MotionElement element in _elements)
                element.CurrentValue = element.Steps[_currentStep];
            _currentStep++;

            if (NewValue != null)
                NewValue(_elements);

            if (_currentStep >= _stepsCount)
            {
                _timer.Stop();
                if (AnimationCompleted != null)
                    AnimationCompleted(_elements);
            }
        }
    }
}
