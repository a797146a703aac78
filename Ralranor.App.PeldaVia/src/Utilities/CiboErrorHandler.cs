/*
 * Turns a CiboError into what the user sees, then follows up on the user's choice. HandleError
 * first deletes the access token for codes 9 and 10. It then either passes the error to the
 * config's individual handling or shows the config's text as an alert, an info dialog or nothing.
 * Only the alert path yields a button result, which HandleMessageButtonClicks uses to resume the
 * current trip for code -1003. CiboErrorHandlerConfig supplies the texts, titles, test automation
 * ids and optional special handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Delegates;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Models.EventArguments;
using Ralranor.App.PeldaVia.Services;
using Ralranor.App.PeldaVia.Utilities;

namespace Ralranor.App.PeldaVia.Utilities
{
    /// <summary>
    /// Utility class for all cibo error handling.
    /// </summary>
    public class CiboErrorHandler
    {
        readonly IPeldaViaService _ciboService;
        readonly CiboErrorHandlerConfig _config;

        /// <summary>
        /// Initializes a new instance of the <see cref="CiboErrorHandler" /> class.
        /// </summary>
        /// <param name="ciboService"></param>
        /// <param name="config"></param>
        public CiboErrorHandler(IPeldaViaService ciboService, CiboErrorHandlerConfig config)
        {
            if (ciboService == null || config == null)
            {
                // When both arguments are null, the exception names ciboService, because it is
                // checked first.
                throw new ArgumentNullException(ciboService == null ? nameof(ciboService) : nameof(config));
            }

            _ciboService = ciboService;
            _config = config;
        }

        /// <summary>
        /// Handles a CiboError.
        /// The return value is the message which has been shown to the user.
        /// This may be (e.g.) for logging.
        /// </summary>
        /// <param name="error"></param>
        /// <param name="executionType"></param>
        /// <param name="scope"></param>
        /// <returns></returns>
        public async Task<string> HandleError(CiboError error, CiboErrorScope scope, CiboErrorExecutionType executionType = CiboErrorExecutionType.Alert)
        {
            if (error == null)
            {
                throw new ArgumentNullException(nameof(error));
            }

            // Codes 9 and 10 drop the access token before anything is shown, even for
            // special-handled errors and the None execution type.
            if (error.Code == 9 || error.Code == 10)
            {
                _ciboService.DeleteAccessToken();
            }

            int buttonResult = -1;
            string message;

            // Special handling replaces both the text lookup and the display. Its returned string
            // becomes the message, and buttonResult stays -1, so no follow-up runs.
            if (_config.IsSpecialHandled(error, scope, executionType))
            {
                message = await _config.IndividualHandling(error, scope, executionType);
            }
            else
            {
                message = _config.GetTextForError(error, scope, executionType);
                // Alert and any unlisted execution type show a message box and keep its button
                // result. None shows nothing, and InfoDialog shows a dialog that gives no button
                // result.
                switch (executionType)
                {
                    case CiboErrorExecutionType.None:
                        break;
                    case CiboErrorExecutionType.Alert:
                    default:
                        buttonResult = await ShowMessage(message, error.Code);
                        break;
                    case CiboErrorExecutionType.InfoDialog:
                        await ShowInfoDialog(message, error.Code);
                        break;
                }
            }

            await HandleMessageButtonClicks(buttonResult, error);

            return message;
        }

        async Task HandleMessageButtonClicks(int buttonResult, CiboError error)
        {
            // Only a result of 1 continues. ShowMessage adds the resume button as the second
            // button, and only for code -1003, which is the one code handled below.
            if (buttonResult != 1)
            {
                return;
            }

            switch (error?.Code)
            {
                case -1003:
                    // Resume trip clicked!
                    var ciboService = CoreApp.Resolve<IPeldaViaService>();
                    if (ciboService != null)
                    {
                        // The service used here is resolved again from CoreApp, not taken from the
                        // constructor. A false result shows ResumeTripFailed with only the okay
                        // button.
                        var resumeResult = await ciboService.ResumeCurrentTrip();
                        if (!resumeResult)
                        {
                            // Use case: Resume trip button has not been clicked fast enough, token already expired!
                            await CoreApp.Resolve<IAppContext>().Presenter.ShowMessageAsync(_config.ResumeTripFailed, _config.MessageTitle, _config.AlertTestAutomationId(error.Code), _config.OkayButtonTitle);
                        }
                    }
                    break;
            }
        }

        Task<int> ShowMessage(string message, int code)
        {
            var buttons = new List<string> { _config.OkayButtonTitle };
            // Example: code -1003 gives the buttons [OkayButtonTitle, ResumeTripButtonTitle]; any
            // other code gives only [OkayButtonTitle].
            if (code == -1003)
            {
                buttons.Add(_config.ResumeTripButtonTitle);
            }

            return CoreApp.Resolve<IAppContext>().Presenter.ShowMessageAsync(message, _config.MessageTitle, _config.AlertTestAutomationId(code), buttons.ToArray());
        }

        Task ShowInfoDialog(string message, int code)
        {
            // The view model is resolved and set up with the title, message and automation id
            // before it is presented.
            var infoDlgModel = CoreApp.Resolve<Ralranor.App.Common.ViewModels.IInfoDialogViewModel>();
            infoDlgModel.Setup(_config.MessageTitle, message, _config.InfoDialogTestAutomationId(code));
            return CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(infoDlgModel);
        }
    }

    /// <summary>
    /// Subclasses provide the error texts, titles and automation ids. The two virtual members work
    /// as a pair: when IsSpecialHandled returns true, IndividualHandling's string is the whole
    /// handling. By default nothing is special-handled and the individual message is empty.
    /// </summary>
    public abstract class CiboErrorHandlerConfig
    {
        public virtual Task<string> IndividualHandling(CiboError error, CiboErrorScope scope, CiboErrorExecutionType executionType)
        {
            return Task.FromResult("");
        }

        public virtual bool IsSpecialHandled(CiboError error, CiboErrorScope scope, CiboErrorExecutionType executionType)
        {
            return false;
        }

        public abstract string GetTextForError(CiboError error, CiboErrorScope scope, CiboErrorExecutionType executionType);

        public abstract string MessageTitle { get; }
        public abstract string OkayButtonTitle { get; }
        public abstract string ResumeTripButtonTitle { get; }
        public abstract string ResumeTripFailed { get; }

        public abstract Core.Architecture.IUITestAutomationId AlertTestAutomationId(int code);
        public abstract Core.Architecture.IUITestAutomationId InfoDialogTestAutomationId(int code);
    }
}
