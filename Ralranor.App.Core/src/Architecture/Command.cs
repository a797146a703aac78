/*
 * Base class for an asynchronous command whose state lives in MonitoredObject's property store, so
 * each state change raises PropertyChanged for bound views. Execute checks CanExecute, then clears
 * CanExecute and sets InProgress for the whole run. It awaits the before hooks and then the
 * subclass's OnExecute, and in a finally block restores both flags and awaits the after hooks.
 * Callers fill the two hook lists after construction; the hooks in one list are started together
 * and awaited as a group. Setting TrackableCheckPassed to true reports CommandTrackerInfo to
 * CommandTracker when both are assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.UserTracking;

namespace Ralranor.App.Core.Architecture
{
    public abstract class Command : MonitoredObject, ICommand
    {
        protected Command()
        {
            // Commands start enabled; Execute returns at once while CanExecute is false.
            this.CanExecute = true;
            this.BeforeExecuteTasks = new List<Func<Task>>();
            this.AfterExecuteTasks = new List<Func<Task>>();
        }

        protected Command(INotifyPropertyChanged parent)
        {
            this.Parent = parent;
            this.CanExecute = true;
            this.BeforeExecuteTasks = new List<Func<Task>>();
            this.AfterExecuteTasks = new List<Func<Task>>();
        }

        /// <summary>
        /// Returns a fresh no-op command on every access, so two reads never give the same
        /// instance.
        /// </summary>
        public static Command Empty => new EmptyCommand();

        public INotifyPropertyChanged Parent;
        
        public bool InProgress
        {
            get { return this.Get<bool>(); }
            set
            {
                // Set returns true only when the stored value changed, so NotInProgress is
                // announced, with the explicit change args, only on a real flip.
                if (this.Set(value))
                {
                    OnPropertyChangedExplicit("NotInProgress");
                }
            }
        }

        public bool NotInProgress => !InProgress;

        public virtual string Title
        {
            get { return this.Get<string>(); }
            set { this.Set(value); }
        }

        public bool Successfull { get { return this.Get<bool>(); } set { this.Set(value); } }

        public bool HasTrackablePreCheckConditions { get; set; }

        public ICommandTrackerInfo CommandTrackerInfo { get; set; }

        public ICommandTracker CommandTracker { get; set; }

        public bool TrackableCheckPassed
        {
            get { return this.Get<bool>(); }
            set
            {
                this.Set(value);
                // The tracker call does not depend on Set's result: every assignment of true,
                // including a repeated true, records the command again, as long as both tracker
                // and info are set.
                if (this.CommandTracker != null && this.CommandTrackerInfo != null)
                {
                    if (value)
                    {
                        this.CommandTracker.TrackCommand(this.CommandTrackerInfo);
                    }
                }
            }
        }

        public IList<Func<Task>> BeforeExecuteTasks { get; }

        public IList<Func<Task>> AfterExecuteTasks { get; }

        public virtual bool CanExecute { get { return this.Get<bool>(); } set { this.Set(value); } }

        public virtual string Status { get { return this.Get<string>(); } set { this.Set(value); } }

        public virtual ITextResource StatusCode { get { return this.Get<ITextResource>(); } set { this.Set(value); } }

        public virtual bool ReportsProgress { get { return this.Get<bool>(); } set { this.Set(value); } }

        public virtual int ProgressMax { get { return this.Get<int>(); } set { this.Set(value); } }

        public virtual int ProgressCurrent { get { return this.Get<int>(); } set { this.Set(value); } }

        protected abstract Task OnExecute(params object[] parameters);

        public Task InvokeBeforeExecute()
        {
            // ToArray invokes every hook before any is awaited, so the hooks run concurrently;
            // with an empty list WhenAll completes at once.
            var tasks = this.BeforeExecuteTasks.Select(f => f()).ToArray();
            return Task.WhenAll(tasks);
        }

        public Task InvokeAfterExecute()
        {
            var tasks = this.AfterExecuteTasks.Select(f => f()).ToArray();
            return Task.WhenAll(tasks);
        }

        public virtual async Task Execute(params object[] parameters)
        {
            if (!this.CanExecute)
            {
                return;
            }

            // CanExecute is cleared before the first await, so a second Execute call made during
            // the run hits the early return instead of running OnExecute twice.
            this.CanExecute = false;
            this.InProgress = true;

            // The 33 ms delay yields control after the busy flags are set and before any hook or
            // OnExecute runs.
            await Task.Delay(33);

            try
            {
                // Inside the try, so a failing hook skips OnExecute but still restores CanExecute and
                // InProgress and runs the after hooks.
                await this.InvokeBeforeExecute();
                await this.OnExecute(parameters);
            }
            finally
            {
                // The flags are restored before the after hooks run, so an after hook sees the
                // command idle and can start it again.
                this.CanExecute = true;
                this.InProgress = false;

                await this.InvokeAfterExecute();
            }
        }

        private class EmptyCommand : Command
        {
            protected override Task OnExecute(params object[] parameters)
            {
                return Task.FromResult(0);
            }
        }
    }
}
