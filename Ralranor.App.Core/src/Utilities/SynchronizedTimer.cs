/*
 * Keeps a running flag behind a lock, and the IsRunning setter sends true to Start and false to
 * Stop.
 */
using System;

namespace Ralranor.App.Core.Utilities
{
    public class SynchronizedTimer
    {
        private readonly Action _action;
        private readonly int _intervallInMs;
        private readonly object _sync;
        private readonly Action<Action> _synchronizedRunner;
        /// <summary>
        /// volatile lets the IsRunning getter read the flag without taking the lock, while every
        /// write goes through Start or Stop under _sync.
        /// </summary>
        private volatile bool _isRunning;

        public SynchronizedTimer(int intervallInMs, Action action, Action<Action> synchronizedRunner)
        {
            _isRunning = false;
            _sync = new object();
            _intervallInMs = intervallInMs;
            _action = action;
            _synchronizedRunner = synchronizedRunner;
        }

        public bool IsRunning
        {
            get => _isRunning;
            set
            {
                if (value)
                    Start();
                else
                    Stop();
            }
        }

        public void Start()
        {
            lock (_sync)
            {
                // A second Start while the flag is already set returns here and changes nothing.
                if (_isRunning)
                    return;
                _isRunning = true;
                throw new Exception("Not implemented");
            }
        }

        public void Stop()
        {
            lock (_sync)
            {
                // Stop clears the flag without checking it, so stopping twice is harmless.
                _isRunning = false;
            }
        }
    }
}
