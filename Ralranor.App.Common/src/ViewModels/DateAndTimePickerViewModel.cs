using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;

using System;
using System.Linq;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// View model for DateAndTimePicker "dialog" which has not to be a Xamarin dialog
    /// </summary>
    /// <seealso cref="ViewModel"/>
    public class DateAndTimePickerViewModel : ViewModel, IDateAndTimePickerViewModel
    {

        // ***** constructor *****
        public DateAndTimePickerViewModel(ICoreApp coreApp)
            : base(coreApp)
        {
            // title (dialog title)
            
            Title = GetResString(Module.Ticketing.Text.DATE_OF_ACTIVATION);

            CancelTitle = GetResString(Module.Ticketing.Text.CANCEL);

            CancelCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            OkCommand = new AsyncCommand(async (cmd, parameters) =>
            {
                // A value outside the range is clamped to the nearest bound and not rejected.
                // Example: with MinDate set to the 5th, picking the 3rd stores the 5th.
                if (parameters?.FirstOrDefault() is DateTime date)
                {
                    // A missing or non-DateTime parameter leaves SelectedDate unchanged, yet the
                    // dialog still closes.
                    if (MinDate.HasValue && date < MinDate.Value)
                        SelectedDate = MinDate;
                    else if (MaxDate.HasValue && date > MaxDate.Value)
                        SelectedDate = MaxDate;
                    else
                        SelectedDate = date;
                }

                await Presenter.DismissDialogAsync(this);
            });
        }

        // ***** properties *****
        public override bool IsUserDismissable { get; }

        /// <summary>Gets the picker type.</summary>
        /// <value>The type of the picker.</value>
        public PickerType PickerType { get; private set; }

        /// <summary>Gets the initial date.</summary>
        /// <value>The initial date.</value>
        public DateTime InitialDate { get; private set; }

        /// <summary>Gets the maximum date.</summary>
        /// <value>The maximum date.</value>
        public DateTime? MaxDate { get; private set; }

        /// <summary>Gets the minimum date.</summary>
        /// <value>The minimum date.</value>
        public DateTime? MinDate { get; private set; }

        // by this property the selection of date and time is given back 
        /// <summary>Gets or sets the selected date.</summary>
        /// <value>The selected date.</value>
        public DateTime? SelectedDate { get; set; } 
        
        /// <summary>Gets the ok command.</summary>
        /// <value>The ok command.</value>
        public ICommand OkCommand { get; }

        /// <summary>Gets the ok title.</summary>
        /// <value>The ok title.</value>
        public string OkTitle { get; private set; }
        
        /// <summary>Gets the cancel command.</summary>
        /// <value>The cancel command.</value>
        public ICommand CancelCommand { get; }

        /// <summary>Gets the cancel title.</summary>
        /// <value>The cancel title.</value>
        public string? CancelTitle { get; }
        
        /// <summary>Gets the now command.</summary>
        /// <value>The now command.</value>
        public ICommand? NowCommand { get; private set; }

        /// <summary>Gets the now text.</summary>
        /// <value>The now text.</value>
        public string? NowText { get; private set; }
        

        // ***** methods *****
        public void Setup(PickerType pickerType, DatePickerConfig config)
        {
            PickerType = pickerType;
            InitialDate = config.InitialDate;
            MinDate = config.MinDate;
            MaxDate = config.MaxDate;
            // A blank or whitespace positive text falls back to the localized OK.
            OkTitle = string.IsNullOrWhiteSpace(config.PositiveButtonText) ? GetResString(Module.Ticketing.Text.OK) : config.PositiveButtonText;

            NowText = config.NeutralButtonText;
            // NowCommand stays null when there is no neutral action. A later Setup without one
            // keeps the previous command.
            if (config.NeutralButtonAction != null)
            {
                NowCommand = new AsyncCommand(async () =>
                {
                    // The action runs before the dismiss, and no date is written to SelectedDate.
                    config.NeutralButtonAction();
                    await Presenter.DismissDialogAsync(this);
                });
            }
        }
    }
}
