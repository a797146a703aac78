/*
 * Sets a new PIN in two entries within one dialog. The first full entry is kept in a local
 * variable captured by the validate command, the field is cleared and the header asks for
 * confirmation. The second entry must match: a match stores NewPin, sets PinSetupResult true and
 * dismisses; a mismatch shows an error but keeps the first entry, so only the confirmation is
 * retried. After every validation the user tracker helper, when registered, is given the PIN label
 * and the current error state.
 */
using System;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Common.ViewModels.PinViewModels
{
    public class PinSetupViewModel : PinViewModel, IPinSetupViewModel
    {
        private readonly IUserTracker _userTracker;
        private readonly IFeatureFlags _featureFlags;
        private readonly IUserTrackerPageAssociation _userTrackerPageAssociation;

        /// <summary>
        /// User tracker and page association are optional; tracking also requires
        /// featureFlags.HasUserTracker.
        /// </summary>
        public PinSetupViewModel(ICoreApp coreApp, IFeatureFlags featureFlags, IUserTracker userTracker = null, IUserTrackerPageAssociation pageAssociation = null) : base(coreApp)
        {
            PinSetupResult = false;
            NewPin = null;
            _userTracker = userTracker;
            _featureFlags = featureFlags;
            _userTrackerPageAssociation = pageAssociation;
            CloseImage = CommonImageRessource.ICON_NAV_BACK;
            Header = Text.INSERT_NEW_PIN;
            PinErrorEnabled = false;
            CloseCommand = new AsyncCommand(async () =>
            {
                PinSetupResult = false;
                await Presenter.DismissDialogAsync(this);
            });

            // Lives as long as this view model, so the first entry survives repeated failed
            // confirmations.
            var newPin = "";

            ValidatePinCommand = new AsyncCommand(async () =>
            {
                // An empty captured value means this is the first entry.
                if (string.IsNullOrWhiteSpace(newPin))
                {
                    newPin = Pin;
                    Header = Text.VERIFY_NEW_PIN;
                    // Clearing to an empty string sets a length of 0, which does not match a
                    // positive PinLength, so validation is not re-run here.
                    Pin = "";
                    // Reports the confirmation step as a page only when the flag is on.
                    if (_featureFlags.HasUserTracker)
                    {
                        _userTracker?.TrackPages(_userTrackerPageAssociation.GetSpecialPagePath(SpecialPageTrackType.PinVerification));
                    }
                }
                else if (newPin == Pin)
                {
                    PinSetupResult = true;
                    PinErrorEnabled = false;
                    NewPin = newPin;
                    await Presenter.DismissDialogAsync(this);
                }
                else
                {
                    PinErrorEnabled = true;
                    PinError = Text.PIN_CODE_MATCHING_ERROR;
                }

                // Runs after all three branches, including the first entry, with whatever error
                // state they left.
                CoreApp.GetService<IUserTrackerHelper>()?.EvaluateTextInputItem(PinLabel, PinError, PinErrorEnabled).DoNotWait(CoreApp.AppLog);
            });
        }

        public bool PinSetupResult { get; set; }
        public string NewPin { get; set; }
    }
}
