using System;
using System.Net.Http;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Valravel.Theme;
using Microsoft.Extensions.DependencyInjection;

namespace Ralranor.App.Valravel.Settings
{
    public class ValravelCommonInitialization
    {
        /// <summary>
        /// Valravel's registration while the container is built: Dordalio's, with Valravel's fonts
        /// in place of Dordalio's.
        /// </summary>
        public static void Initialize(ICoreApp coreApp, IServiceCollection services, HttpClient httpClient)
        {
            DordalioCommonInitialization.Initialize(coreApp, services, httpClient);
            services.AddSingleton<IFonts>(new ValravelFonts());
        }

        /// <summary>
        /// Valravel's settings, handed to Dordalio once the container is built.
        /// </summary>
        public static void Initialize(IAppContext app, HttpClient httpClient)
        {
            DordalioCommonInitializationConfig config = new DordalioCommonInitializationConfig(httpClient, TransportationCompanyType.Valravel);
            // Each call to the factory builds a new helper, so nothing is shared between callers.
            config.TicketItemHelper = () =>
            {
                return new Utilities.ValravelTicketItemHelper();
            };
            // Payment web views signal success or failure through these two redirect schemes.
            config.WebViewTaskRedirectSuccessfulScheme = "stselvitravalravelappredirectsuccessfull";
            config.WebViewTaskRedirectErrorScheme = "stselvitravalravelappredirecterror";
            config.HasCiboNrw = false;
            // Ticket history requests never go back before the start of 2020.
            config.TicketHistoryServiceConfig = new Common.Tickets.TicketHistory.TicketHistoryServiceConfig() { MinimumRequestDate = new DateTime(2020, 1, 1) };

            DordalioCommonInitialization.Initialize(app, config);

            // Runs after the Dordalio initialization, so the values below are set last and take
            // effect over it.
            ICommandStatusConfig commandSettings = app.Resolve<ICommandStatusConfig>();
            commandSettings.LoadingAnimationName = "ValravelLoadingAnimation";
            commandSettings.StatusWaitingAnimationDuration = 2500;
            commandSettings.StatusWaitingAnimationDuration = 1000;
            commandSettings.StatusWaitingImageDuration = 1000;
        }
    }
}
