/*
 * Decides whether a journey section is an on-demand bus and fetches a booking URL for it from the
 * web API, with a progress command and error dialogs. CheckSectionForOnDemandBus only reads the
 * section and the current company type. GetUrlForOnDemandBusBooking resolves its services from the
 * app context and runs the request inside an AsyncCommand whose closure sets local flags. After
 * awaiting Execute it reads those flags to choose which dialogs to present. It returns an empty
 * string whenever no URL was obtained.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.VasWebApi;
using Ralranor.App.UITest.Shared;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Dordalio.Utilities
{
    public static class BralazaOnDemandBusHelper
    {
        /// <summary>
        /// A section counts as an on-demand bus only for the Bralaza company, only when both
        /// scheduled departure and arrival are set, and only when its line starts with "ALF".
        /// </summary>
        public static bool CheckSectionForOnDemandBus(Section sectionToCheck)
        {
            if (DordalioCommonInitialization.CurrentType == TransportationCompanyType.Bralaza && sectionToCheck != null)
            {
                var tmp = sectionToCheck.Start?.Departure?.Scheduled;
                if (tmp != null && sectionToCheck != null)
                {
                    tmp = sectionToCheck.Destination?.Arrival?.Scheduled;
                    if (tmp != null)
                    {
                        var tmpStr = sectionToCheck?.Course?.Line;
                        if (tmpStr != null)
                        {
                            return tmpStr.StartsWith("ALF");
                        }
                    }
                }
            }

            return false;
        }

        public static async Task<string> GetUrlForOnDemandBusBooking(IAppContext app, Section section)
        {
            var connectivityChecker = app.Resolve<IConnectivityChecker>();
            var webApi = app.Resolve<IVasWebApi>();
            var noConnection = false;
            var valid = false;
            // Stays empty, and is returned as is, when a service or the section is null, when
            // there is no connection, or when the response text is blank.
            var url = "";
            if (connectivityChecker != null && webApi != null && section != null)
            {
                // The lambda writes the captured locals noConnection, valid and url; they are read
                // only after Execute has been awaited below.
                var command = new AsyncCommand(async (cmd, cmdParam) =>
                {
                    cmd.StatusCode = Text.PREPARING_BRALAZA_ON_DEMAND_BUS_BOOKING;
                    if (await connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoError)
                    {
                        var result = await webApi.GetBRALAZAOnDemandBusUrl(section);
                        var hasResponse = !string.IsNullOrWhiteSpace(result.Content?.Response);
                        // Both cmd.Successfull and valid need a non-blank response and
                        // result.Success; a blank response leaves both false even when Success is
                        // true.
                        cmd.Successfull = valid = hasResponse && result.Success;
                        if (hasResponse)
                        {
                            url = result.Content.Response;
                        }
                    }
                    else
                    {
                        noConnection = true;
                    }
                });
                // The progress view model is bound to the command before Execute is awaited.
                var progress = app.Resolve<ICommandProgressViewModel>();
                progress.Command = command;
                await command.Execute();
                // When offline, valid also stays false, so this no-internet dialog is followed by
                // the general error dialog below.
                if (noConnection)
                {
                    var message = app.GetResString(Text.MESSAGE_NO_INTERNET_CONNECTION);
                    var noConnDialog = app.Resolve<IInfoDialogViewModel>();
                    noConnDialog.Setup(message, message,
                        UITestAutomation.NO_INTERNET_CONNECTION_ERROR, -1);

                    await app.Presenter.PresentDialogAsync(noConnDialog);
                }
            }

            // Also reached when the checker, web API or section is null; in that case only this
            // error dialog is shown and an empty URL is returned.
            if (!valid)
            {
                var message = app.GetResString(Text.BRALAZA_ON_DEMAND_BUS_ERROR);
                var noConnDialog = app.Resolve<IInfoDialogViewModel>();
                noConnDialog.Setup(message, message, UITestAutomation.UNKNOWN_ERROR, -1);

                await app.Presenter.PresentDialogAsync(noConnDialog);
            }

            return url;
        }
    }
}
