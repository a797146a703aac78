namespace Ralranor.App.Core.Contracts
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Core.UserTracking;

    /// <summary>
    /// Command bound to the user interface
    /// </summary>
    public interface ICommand : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets whether the command can execute
        /// </summary>
        bool CanExecute { get; set; }

        /// <summary>
        /// Gets or sets whether the command is in progress
        /// </summary>
        bool InProgress { get; set; }

        /// <summary>
        /// Gets whether the command is not in progress
        /// </summary>
        bool NotInProgress { get; }

        /// <summary>
        /// Gets or sets the current progress
        /// </summary>
        int ProgressCurrent { get; set; }

        /// <summary>
        /// Gets or sets the maximum progress
        /// </summary>
        int ProgressMax { get; set; }

        /// <summary>
        /// Gets or sets whether the command reports progress
        /// </summary>
        bool ReportsProgress { get; set; }

        /// <summary>
        /// Gets or sets the status
        /// </summary>
        string Status { get; set; }

        /// <summary>
        /// Gets or sets the status code
        /// </summary>
        ITextResource StatusCode { get; set; }

        /// <summary>
        /// Gets or sets the title
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets whether the command was successful
        /// </summary>
        bool Successfull { get; set; }

        /// <summary>
        /// Gets or sets whether the command has trackable pre check conditions
        /// </summary>
        bool HasTrackablePreCheckConditions { get; set; }

        /// <summary>
        /// Gets or sets whether the trackable check passed
        /// </summary>
        bool TrackableCheckPassed { get; set; }

        /// <summary>
        /// Gets or sets the command tracker info
        /// </summary>
        ICommandTrackerInfo CommandTrackerInfo { get; set; }

        /// <summary>
        /// Gets or sets the command tracker
        /// </summary>
        ICommandTracker CommandTracker { get; set; }

        /// <summary>
        /// Gets the tasks executed before the command
        /// </summary>
        IList<Func<Task>> BeforeExecuteTasks { get; }

        /// <summary>
        /// Gets the tasks executed after the command
        /// </summary>
        IList<Func<Task>> AfterExecuteTasks { get; }

        /// <summary>
        /// Invokes the tasks before the execution
        /// </summary>
        Task InvokeBeforeExecute();

        /// <summary>
        /// Invokes the tasks after the execution
        /// </summary>
        Task InvokeAfterExecute();

        /// <summary>
        /// Executes the command with the given parameters
        /// </summary>
        /// <param name="parameters">Parameters.</param>
        Task Execute(params object[] parameters);
    }
}
