/*
 * Turns CiboError codes into localized messages that end with the code, logs each message, and
 * marks codes 2 and 11 for special handling. For those two codes IndividualHandling shows a
 * location permission overlay unless the execution type is Immediately. It then always calls
 * GetTextForError, so a text is built and logged in every case. Each resource string is looked up
 * through CoreApp.Resolve<IAppContext>() when it is read, and nothing is cached. A code missing
 * from the GetTextForError switch throws, so each new code has to be added there.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Utilities;
using Ralranor.App.Dordalio.Utilities;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays;
using Log = Ralranor.App.Core.Logging.Log;

namespace Ralranor.App.Dordalio.Settings
{
    public class DordalioCiboErrorHandlerConfig : CiboErrorHandlerConfig
    {
        /// <summary>
        /// These expression-bodied properties resolve the app context and the string on every read,
        /// so each access returns the text from the current resources.
        /// </summary>
        public override string MessageTitle => CoreApp.Resolve<IAppContext>().GetResString(Text.INFOS);
        public override string OkayButtonTitle => CoreApp.Resolve<IAppContext>().GetResString(Text.ALERT_OKAY);
        public override string ResumeTripButtonTitle => CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_RESUME_CURRENT_TRIP);
        public override string ResumeTripFailed => CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_RESUME_CURRENT_TRIP_FAILED);

        /// <summary>
        /// The id is made from the error code, for example code 11 gives
        /// "DordalioCiboErrorAlertTestAutomationIdForCode11". This gives each code its own stable
        /// test id.
        /// </summary>
        public override IUITestAutomationId AlertTestAutomationId(int code)
        {
            return new UITest.Shared.UITestAutomation.Id("DordalioCiboErrorAlertTestAutomationIdForCode" + code.ToString());
        }

        /// <summary>
        /// Built like the alert id but with its own prefix, so the alert and the info dialog for
        /// one code get different ids; code 11, for example, gives
        /// "DordalioCiboErrorInfoDialogTestAutomationIdForCode11".
        /// </summary>
        public override IUITestAutomationId InfoDialogTestAutomationId(int code)
        {
            return new UITest.Shared.UITestAutomation.Id("DordalioCiboErrorInfoDialogTestAutomationIdForCode" + code.ToString());
        }

        public override async Task<string> IndividualHandling(CiboError error, CiboErrorScope scope, CiboErrorExecutionType executionType)
        {
            if (error == null)
                throw new ArgumentNullException(nameof(error));

            // With Immediately the overlay is skipped and only the text is produced; for any other
            // execution type, codes 2 and 11 first await the overlay, so the text is returned only
            // after PresentDialogAsync completes.
            if (executionType != CiboErrorExecutionType.Immediately)
            {
                switch (error.Code)
                {
                    case 2:
                    case 11:
                        var locationPermissionOverlay =
                            new CiboSystemPermissionOverlay(CoreApp.Resolve<IAppContext>(), PermissionOverlayType.Location);
                        await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(locationPermissionOverlay);
                        break;
                }
            }
            return GetTextForError(error, scope, executionType);
        }

        /// <summary>
        /// Lists the same codes, 2 and 11, as the overlay switch in IndividualHandling; scope and
        /// execution type do not change the answer.
        /// </summary>
        public override bool IsSpecialHandled(CiboError error, CiboErrorScope scope, CiboErrorExecutionType executionType)
        {
            if (error == null)
                throw new ArgumentNullException(nameof(error));

            switch (error.Code)
            {
                case 2:
                case 11:
                    return true;
            }
            return false;
        }

        public override string GetTextForError(CiboError error, CiboErrorScope scope, CiboErrorExecutionType executionType)
        {
            if (error == null)
                throw new ArgumentNullException(nameof(error));

            // Starts from the generic unknown-error text, which stays when a case leaves result
            // unchanged: the accepted codes with no text of their own, and codes 7, 8 and 11 in a
            // scope other than Arrival or Departure. Code 2 instead has a third, general text for
            // other scopes.
            string result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_UNKNOWN_ERROR);

            int errorCode = error.Code;

            // Code 7 with scope Departure, for example, picks the checkout variant of its text,
            // and the method returns that text followed by " (Code: 7)".
            switch (error.Code)
            {
                case 2:
                    if (scope == CiboErrorScope.Arrival)
                        result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_MISSING_LOCATION_PERMISSION_CHECKIN_ERROR);
                    else if (scope == CiboErrorScope.Departure)
                        result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_MISSING_LOCATION_PERMISSION_CHECKOUT_ERROR);
                    else
                        result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_MISSING_LOCATION_PERMISSION_ERROR);
                    break;
                case 3:
                    result = CoreApp.Resolve<IAppContext>().GetResString(Text.INFO_NOT_LOGGED_IN);
                    break;
                case 4:
                    result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_REQUEST_TIMEOUT_ERROR);
                    break;
                case 7:
                    if (scope == CiboErrorScope.Arrival)
                        result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_NO_STOPS_NEARBY_CHECKIN_ERROR);
                    else if (scope == CiboErrorScope.Departure)
                        result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_NO_STOPS_NEARBY_CHECKOUT_ERROR);
                    break;
                case 8:
                    if (scope == CiboErrorScope.Arrival)
                        result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_INVALID_TRAFFIC_NETWORK_CHECKIN_ERROR);
                    else if (scope == CiboErrorScope.Departure)
                        result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_INVALID_TRAFFIC_NETWORK_CHECKOUT_ERROR);
                    break;
                case 11:
                    if (scope == CiboErrorScope.Arrival)
                        result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_LOCATION_SERVICE_REQUIRED_CHECKIN_ERROR);
                    else if (scope == CiboErrorScope.Departure)
                        result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_LOCATION_SERVICE_REQUIRED_CHECKOUT_ERROR);
                    break;
                case 12:
                    result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_DETECTED_MOCK_LOCATION_ERROR);
                    break;
                case 17:
                    result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_STOP_NOT_MATCHING_COORDINATE_ERROR);
                    break;
                case -1003:
                    result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_ACTIVE_CHECKIN_CODE_ERROR);
                    break;
                case -1017:
                    result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_NO_ACTIVE_CHECKIN_ERROR);
                    break;
                case -1028:
                    result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_REGISTRATION_INCOMPLETE_ERROR);
                    break;
                case -1030:
                    result = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_USER_ORGANIZATION_NAME_NOT_AVAILABLE_ERROR);
                    break;
                // These codes are accepted but keep the generic text; only a code outside every
                // case reaches default and throws.
                case -1027:
                case -1026:
                case -1024:
                case -1022:
                case -1016:
                case -1015:
                case -1014:
                case -1013:
                case -1012:
                case -1011:
                case -1010:
                case -1009:
                case -1008:
                case -1007:
                case -1006:
                case -1005:
                case -1004:
                case -1002:
                case -1001:
                case -1000:
                case 0:
                case 1:
                case 5:
                case 6:
                case 9:
                case 10:
                case 13:
                case 14:
                case 15:
                case 16:
                    break;
                default:
                    // The exception also leaves IndividualHandling, because that method ends by
                    // calling this one.
                    throw new ArgumentOutOfRangeException(nameof(error), "Error Code unknown, check binding for new error codes");
            }

            // The code is always appended, as in "<text> (Code: 12)", and the same string is
            // logged as an error and returned, even when the text is the generic one.
            var errorMSg = $"{result} (Code: {errorCode})";
            Log.Error(errorMSg);

            return errorMSg;
        }
    }
}
