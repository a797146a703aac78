using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Enquiry.ViewModels;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Stations;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Common.Enquiry.Services
{
    /// <summary>
    /// Basis-Implementierung des IEnquiryDeepLinkService, ohne plattformspezifischen Anteil
    /// </summary>
    public abstract class BaseEnquiryDeepLinkService : IEnquiryDeepLinkService
    {
        #region Protected member
        /// <summary>
        /// Zugriff auf die Kern-Anwendungsschnittstelle der Reiseauskunft.
        /// </summary>
        protected ICoreApp CoreApp { get; }
        /// <summary>
        /// Zugriff auf den Zwischenspeicher für Ressourcen
        /// </summary>
        protected IResourcesCacheService ResourcesCacheService { get; }
        /// <summary>
        /// Zugriff auf den Presenter
        /// </summary>
        protected IPresenter Presenter { get; }
        /// <summary>
        /// Zugriff auf den Zeitdienst
        /// </summary>
        protected ITimeService TimeService { get; private set; }
        /// <summary>
        /// Zugriff auf den Verbindungsdienst
        /// </summary>
        protected IConnectivityChecker ConnectivityChecker { get; private set; }
        /// <summary>
        /// Zugriff auf die Travel-Enquiry API
        /// </summary>
        protected ITravelEnquiryApi TravelEnquiryApi { get; private set; }
        /// <summary>
        /// Zugriff auf den Reiseauskunfts-Helper
        /// </summary>
        protected ITravelEnquiryHelper TravelEnquiryHelper { get; private set; }
        /// <summary>
        ///  Zugriff auf IVasWebApi
        /// </summary>
        protected IVasWebApi VasWebApi { get; private set; }
        /// <summary>
        /// Ermöglicht den Get von Daten bezüglich der Station
        /// </summary>
        protected IStationCache StationCache { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="BaseEnquiryDeepLinkService" />-Klasse.
        /// </summary>
        /// <param name="coreApp">Zugriff auf die CoreApp</param>
        /// <param name="presenter">Zugriff auf den Presenter</param>
        /// <param name="resourcesCacheService">Zugriff auf den ResourcesCacheService</param>
        /// <param name="timeService">Zugriff auf den Zeitdienst</param>
        /// <param name="connectivityChecker">Zugriff auf den Verbindungsdienst</param>
        /// <param name="travelEnquiryApi">Zugriff auf die Travel-Enquiry-API</param>
        /// <param name="travelEnquiryHelper">Zugriff auf den Reiseauskunfts-Helper</param>
        /// <param name="vasWebApi">Zugriff auf IVasWebApi</param>
        /// <param name="stationCache">Zugriff auf IStationCache</param>
        protected BaseEnquiryDeepLinkService(ICoreApp coreApp,
            IPresenter presenter,
            IResourcesCacheService resourcesCacheService,
            ITimeService timeService,
            IConnectivityChecker connectivityChecker,
            ITravelEnquiryApi travelEnquiryApi,
            ITravelEnquiryHelper travelEnquiryHelper,
            IVasWebApi vasWebApi,
            IStationCache stationCache)
        {
            CoreApp = coreApp;
            Presenter = presenter;
            ResourcesCacheService = resourcesCacheService;
            TimeService = timeService;
            ConnectivityChecker = connectivityChecker;
            TravelEnquiryApi = travelEnquiryApi;
            TravelEnquiryHelper = travelEnquiryHelper;
            VasWebApi = vasWebApi;
            StationCache = stationCache;
        }
        #endregion

        /// <summary>
        /// Ruft Verbindungsergebnisse mithilfe von <see cref="IEnquiryDeepLinkService" /> basierend auf den angegebenen <see cref="GetConnectionsRequest" /> ab.
        /// </summary>
        /// <param name="request"> Die Anfrageparameter für den Abruf von Verbindungen.</param>
        /// <returns>
        /// Ein Task, der bei Erfolg eine Auflistung von Verbindungsantworten enthält.
        /// </returns>
        public async Task<IEnumerable<ConnectionModel>> GetConnections(GetConnectionsRequest request)
        {
            IEnumerable<ConnectionModel> connections = null;

            // A null request returns null rather than an empty sequence, so callers must handle
            // both.
            if (request != null)
            {
                // A missing via list is replaced by an empty sequence because the API expects a
                // non-null enumeration; the trailing false argument is passed for
                // checkNetworkConnection, as the refresh lambda below names it.
                var connRes = await TravelEnquiryApi.ConnectionsApi.GetConnectionsWithProductRequests(request.Start, request.Destination, request.Vias?.AsEnumerable() ?? new List<TravelPoint>(),
                    request.RParams, false);

                connections = TravelEnquiryHelper.Converter.ConnectionsWithProductRequestsToConnectionModel(connRes);
            }
            return connections;
        }

        /// <summary>
        /// Gibt das IConnectionsViewModel zurück.
        /// </summary>
        public virtual Task<IViewModel> ConnectionsViewModel(GetConnectionsRequest request, IEnumerable<ConnectionModel> response)
        {
            // A null view model is returned when there is no request or no connection to show, and
            // OpenConnections treats that as "no connection found".
            if (response != null && response.Any() && request is not null)
            {
                var vm = CoreApp.GetService<IBaseConnectionsViewModel>();
                // Only the first via point is handed to the view model; further vias are kept only
                // through the refresh function's parameters.
                vm.Setup(response, request.Vias?.First(), request.RParams, refreshDelegate: async (start, destination, viaTravelPoints, requestParameters, checkNetworkConnection) =>
                {
                    // The refresh function calls the API again with the view model's current
                    // parameters instead of reusing the original request.
                    var response = await TravelEnquiryApi.ConnectionsApi.GetConnectionsWithProductRequests(start, destination, viaTravelPoints,
                        requestParameters, checkNetworkConnection);

                    return TravelEnquiryHelper.Converter.ConnectionsWithProductRequestsToConnectionModel(response);
                });
                return Task.FromResult((IViewModel)vm);
            }
            return Task.FromResult((IViewModel)null);
        }

        /// <summary>
        /// Ruft die Verbindungen ab und zeigt sie an.
        /// </summary>
        public async Task OpenConnections(string url)
        {
            // errorText doubles as the failure flag: an empty or whitespace text means success.
            var errorText = "";
            // This id is shown with the dialog when no branch sets a more specific one, as in the
            // case of an unreadable URL.
            var testAutomationId = UITestAutomation.UNKNOWN_ERROR;
            IViewModel connectionsViewModel = null;

            var asyncCmd = new AsyncCommand(async (cmd, cmdParam) =>
            {
                IViewModel conenctionsVm = default;

                // Connectivity is checked before the URL is parsed, so an offline device reports
                // the internet error even for an invalid link.
                if (await ConnectivityChecker.CheckConnectionAsync() == ConnectivityError.NONE)
                {
                    var request = await GetRequestFromUrl(url);

                    if (request != null)
                    {
                        var connections = await GetConnections(request);

                        // The assignment inside the condition keeps the view model only when
                        // connections exist and it could be built; otherwise "no connection found"
                        // is reported.
                        if ((connections is not null && connections.Any()) && (conenctionsVm = await ConnectionsViewModel(request, connections)) is not null)
                        {
                            connectionsViewModel = conenctionsVm;
                        }
                        else
                        {
                            errorText = GetResString(Text.NO_CONNECTION_FOUND_FOR_REQUEST);
                            testAutomationId = UITestAutomation.CONNECTIONS_NOT_FOUND;
                        }
                    }
                    else
                    {
                        errorText = GetResString(Text.ALERT_UNKNOWN_ERROR);
                    }
                }
                else
                {
                    errorText = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                    testAutomationId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                }

                // The command's success flag is taken from the error text, so the same rule
                // decides the outcome inside and outside the command.
                cmd.Successfull = string.IsNullOrWhiteSpace(errorText);
            });
            asyncCmd.AddSpinner(CoreApp);

            await asyncCmd.Execute();

            // Dialogs are presented only after the command and its spinner have finished, never
            // from inside the command.
            if (connectionsViewModel != null)
            {
                await Presenter.PresentDialogAsync(connectionsViewModel);
            }
            else if (!string.IsNullOrWhiteSpace(errorText))
            {
                var vm = CoreApp.GetService<IInfoDialogViewModel>();
                vm.Setup(GetResString(Text.WARNING), errorText, testAutomationId);
                await Presenter.PresentDialogAsync(vm);
            }
        }

        /// <summary>
        /// Öffnet den Ticketshop 
        /// </summary>
        public async Task OpenTicketShop(string url)
        {
            Station station = null;

            var asyncCmd = new AsyncCommand(async (cmd, cmdParam) =>
            {
                station = await GetStationFromUrl(url);
                // Success is always reported, even when no station could be found; the shop then
                // opens with a null station.
                cmd.Successfull = true;
            });
            asyncCmd.AddSpinner(CoreApp);

            await asyncCmd.Execute();

            // Without a main view model the link is ignored, even though the station was already
            // looked up.
            IViewModel vm = Presenter.MainViewModel;
            if (vm is IMainViewModel mainViewModel)
            {
                // Open dialogs are closed first so that the ticket shop tab is visible.
                await Presenter.DismissAllDialogsAsync();

                int tabIndex = mainViewModel.Tabs.GetTabIndex<ITicketShopViewModel>();
                mainViewModel.CurrentTabIndex = tabIndex;

                // The cast assumes every ITicketShopViewModel also implements
                // IBaseTicketShopViewModel; otherwise an InvalidCastException is thrown.
                ITicketShopViewModel ticketShopVm = mainViewModel.Tabs.GetViewModel<ITicketShopViewModel>();
                if (ticketShopVm != null)
                {
                    ((IBaseTicketShopViewModel)ticketShopVm).Station = station;
                }
            }
        }

        /// <summary>
        /// Ermittelt die Anfrageparameter für den Abruf von Verbindungen aus der URL.
        /// </summary>
        /// <param name="url">Die URL des aufzurufenden Links.</param>
        /// <returns>
        /// Ein Task, der bei Erfolg den GetConnectionsRequest enthält.
        /// </returns>
        public abstract Task<GetConnectionsRequest> GetRequestFromUrl(string url);

        /// <summary>
        /// Ruft die Station aus der URL ab.
        /// </summary>
        /// <param name="url">Die URL des aufzurufenden Links.</param>
        /// <returns>
        /// Ein Task, der bei Erfolg das Stationsdetailsmodell enthält.
        /// </returns>
        public abstract Task<Station> GetStationFromUrl(string url);

        /// <summary>
        /// Übersetzt die externe id mit explizitem Gebietssystem in eine TravelPoint mittels Abfrage bei Stammdaten über Suchbereich - ersten Treffer nutzen. 
        /// Liefert dabei den Haltestellennahmen einer Haltestelle oder den Bezeichner einer Entität im Gebiet.
        /// </summary>
        /// <param name="externalId">Die externe ID, die umgewandelt werden soll.</param>
        /// <param name="rParams">Die RequestParams für die sie den Suchbereich holen.</param>
        /// <returns>Ein TravelPoint-Objekt mit den übersetzten Informationen.</returns>
        public abstract Task<TravelPoint> TravelPointConverter(string externalId, RequestParams rParams);

        #region Private methods
        /// <summary>
        /// Ruft den Text ab, der der gegebenen Enum entspricht.
        /// </summary>
        /// <param name="resEnum">Der Enum-Wert, der dem Text entspricht.</param>
        private string GetResString(ITextResource resEnum)
        {
            // Shared lookup so that every warning and error text comes from the resource cache.
            return ResourcesCacheService.GetResString(resEnum);
        }
        #endregion
    }
}
