/*
 * Splits date and time selection into two steps within one picker. It starts on the date page; the
 * first OK switches to the time page and the second OK runs the base picker's OK. Cancel walks
 * back the same way. Only a cancel from the date page clears the selection, restores the stop type
 * given to Setup and runs the base cancel.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Utilities;
using Ralranor.TravelEnquiry.Definitions;
using System;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public class EnquiryDateAndTimePickerViewModel : DateAndTimePickerViewModel, IEnquiryDateAndTimePickerViewModel
    {
        public ICommand OkCommand { get; }
        /// <summary>
        /// Null until Setup runs, because the command captures Setup's initial stop type.
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        public ITextResource DepartureText { get; set; } = Text.ENQUIRY_DEPARTURE;
        public ITextResource ArrivalText { get; set; } = Text.ENQUIRY_ARRIVAL;
        /// <summary>
        /// Holds the departure or arrival choice; it is reset to the Setup value when the picker is
        /// cancelled from the date page.
        /// </summary>
        public StopEventTypeEnum StopType { get; set; }

        public VisibilityState DateVisibility
        {
            get { return Get<VisibilityState>(); }
            set { Set(value); }
        }
        public VisibilityState TimeVisibility
        {
            get { return Get<VisibilityState>(); }
            set { Set(value); }
        }

        public EnquiryDateAndTimePickerViewModel(ICoreApp coreApp) : base(coreApp)
        {
            DateVisibility = VisibilityState.Visible;
            TimeVisibility = VisibilityState.Collapsed;

            OkCommand = new AsyncCommand(async (cmd, parameters) =>
            {
                // A collapsed time page means the date page is showing, so OK only advances
                // instead of confirming.
                if (TimeVisibility == VisibilityState.Collapsed)
                {
                    TimeVisibility = VisibilityState.Visible;
                    DateVisibility = VisibilityState.Collapsed;
                }
                else
                {
                    await base.OkCommand.Execute(parameters);
                }
            });
        }

        public void Setup(PickerType pickerType, DatePickerConfig config, StopEventTypeEnum initialStopType)
        {
            // Page visibility is not reset here, so a reused instance keeps whichever page was
            // last shown.
            base.Setup(pickerType, config);

            this.StopType = initialStopType;

            CancelCommand = new AsyncCommand(async () =>
            {
                if (DateVisibility == VisibilityState.Collapsed)
                {
                    TimeVisibility = VisibilityState.Collapsed;
                    DateVisibility = VisibilityState.Visible;
                }
                else
                {
                    SelectedDate = null;
                    StopType = initialStopType;
                    await base.CancelCommand.Execute();
                }
            });
        }
    }
}
