namespace Ralranor.App.Common.ViewModels
{
    using System;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface;

    /// <summary>
    /// Date- and time picker.
    /// </summary>
    public interface IDateAndTimePickerViewModel : IViewModel
    {
        /// <summary>
        /// Gets or sets the date that is currently selected by the picker.
        /// </summary>
        public DateTime? SelectedDate { get; set; }

        /// <summary>
        /// Setup of the ViewModel.
        /// </summary>
        /// <param name="pickerType">Date picker, time picker or both.</param>
        /// <param name="config">The configuration of the picker.</param>
        void Setup(PickerType pickerType, DatePickerConfig config);

        /// <summary>
        /// Gets the picker type.
        /// </summary>
        PickerType PickerType { get; }

        /// <summary>
        /// Gets the initial date that is selected by setup.
        /// </summary>
        DateTime InitialDate { get; }

        /// <summary>
        /// Gets the maximum date that can be selected by the picker.
        /// </summary>
        DateTime? MaxDate { get; }

        /// <summary>
        /// Gets the minimum date that can be selected by the picker.
        /// </summary>
        DateTime? MinDate { get; }

        /// <summary>
        /// Gets the OkCommand.
        /// </summary>
        ICommand OkCommand { get; }

        /// <summary>
        /// Gets the CancelCommand.
        /// </summary>
        ICommand CancelCommand { get; }

        /// <summary>
        /// Gets the NowCommand.
        /// </summary>
        ICommand NowCommand { get; }

        /// <summary>
        /// Gets the OK title.
        /// </summary>
        string OkTitle { get; }

        /// <summary>
        /// Gets the cancel title.
        /// </summary>
        string CancelTitle { get; }

        /// <summary>
        /// Gets the now text.
        /// </summary>
        string NowText { get; }
    }

    /// <summary>
    /// Decides which parts of the picker are shown.
    /// </summary>
    public enum PickerType
    {
        Date,
        Time,
        DateAndTime,
    }
}
