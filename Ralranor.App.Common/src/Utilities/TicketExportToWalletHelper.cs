/*
 * Exports a ticket to a Google or Apple wallet and decides where the export option is shown.
 * ExportToWallet wraps a web API call that creates a transit pass in a command attached to a
 * progress view model, then hands the returned link or pass to the matching platform exporter.
 * IsExportToWalletEnabled combines server feature flags, the current platform, local feature flags
 * and the presence of exporters. UpdateWalletExportStateForTicketList uses that result together
 * with per-ticket checks to set each ticket's info image visibility.
 */
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.TicketingApp.ProductService;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Wallet;

namespace Ralranor.App.Common.Utilities
{

    public class TicketExportToWalletHelper : ITicketExportToWalletHelper
    {
        public const string SaveToGooglePayId = "SaveToGooglePay";
        public const string SaveToApplePayId = "SaveToApplePay";

        private readonly IPlatformService _platformService;
        private readonly IVasWebApi _webApi;
        private readonly IFeatureFlags _featureFlags;
        private readonly IWebApiFeatureFlagsHelper _webApiFeatureFlagsHelper;
        private readonly ITicketItemHelper _ticketHelper;
        private readonly IExternalGoogleWalletExporter _externalGoogleWalletExporter;
        private readonly IExternalAppleWalletExporter _externalAppleWalletExporter;
        private readonly ICoreApp _coreApp;

        /// <summary>
        /// Both external exporters default to null when not supplied; IsExportToWalletEnabled
        /// reports a mode as enabled only when its exporter is non-null, while ExportToWallet calls
        /// the exporter without checking.
        /// </summary>
        public TicketExportToWalletHelper(ICoreApp coreApp, IPlatformService platformService, IFeatureFlags featureFlags, IVasWebApi vasWebApi, ITicketItemHelper ticketItemHelper, IWebApiFeatureFlagsHelper webApiFeatureFlagsHelper, IExternalGoogleWalletExporter externalGoogleWalletExporter = null, IExternalAppleWalletExporter externalAppleWalletExporter = null)
        {
            _coreApp = coreApp;
            _platformService = platformService;
            _featureFlags = featureFlags;
            _webApi = vasWebApi;

            _ticketHelper = ticketItemHelper;
            _webApiFeatureFlagsHelper = webApiFeatureFlagsHelper;

            _externalGoogleWalletExporter = externalGoogleWalletExporter;
            _externalAppleWalletExporter = externalAppleWalletExporter;
        }

        public async Task<bool> ExportToWallet(TicketItemModel ticketItem, TicketExportToWalletMode mode)
        {
            // Captured by the command lambda and read after Execute returns. It stays null unless
            // the response succeeded with non-blank content, and it is the single signal behind
            // both the command's result and this method's return value.
            string exportToExternalWalletContent = null;

            var export2Wallet = new AsyncCommand(async (cmd, cmdParam) =>
            {
                // Identifies the ticket by its wallet item's order number, receipt reference
                // number and external ticket id, so ticketItem and its WalletItem must be
                // non-null.
                var walletRequest = new TransitPassRequestModel
                {
                    OrderNumber = ticketItem.WalletItem.OrderNumber,
                    SaleIdent = ticketItem.WalletItem.ReceiptReferenceNumber,
                    EntitlementIdent = ticketItem.WalletItem.ExternalTicketId,
                };

                // Any mode other than Google or Apple sends no request, leaves the content null
                // and so makes the method return false.
                switch (mode)
                {
                    case TicketExportToWalletMode.Google:
                        var googleResponse = await _webApi.CreateGoogleTransitPass(walletRequest);
                        if (googleResponse.Success && !string.IsNullOrWhiteSpace(googleResponse.Content.GoogleWalletLink))
                        {
                            exportToExternalWalletContent = googleResponse.Content.GoogleWalletLink;
                        }
                        break;
                    case TicketExportToWalletMode.Apple:
                        var appleResponse = await _webApi.CreateAppleTransitPass(walletRequest);
                        if (appleResponse.Success && !string.IsNullOrWhiteSpace(appleResponse.Content.AppleWalletPass))
                        {
                            exportToExternalWalletContent = appleResponse.Content.AppleWalletPass;
                        }
                        break;
                }

                cmd.Successfull = exportToExternalWalletContent != null;
            });

            // A newly resolved progress view model receives the command and the exporting-ticket
            // status text before Execute is awaited.
            var command = _coreApp.GetService<ICommandProgressViewModel>();
            command.Command = export2Wallet;
            command.Status = _coreApp.GetService<IResourcesCacheService>().GetResString(Module.Ticketing.Text.EXPORTING_TICKET);
            await export2Wallet.Execute();

            // The exporter is called only after the command has finished. The method returns true
            // once the exporter's task completes, whatever the exporter then did with the content.
            if (exportToExternalWalletContent != null)
            {
                switch (mode)
                {
                    case TicketExportToWalletMode.Google:
                        await _externalGoogleWalletExporter.ExportTicket(exportToExternalWalletContent);
                        break;
                    case TicketExportToWalletMode.Apple:
                        await _externalAppleWalletExporter.ExportTicket(exportToExternalWalletContent);
                        break;
                }
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Google export needs the "GoogleWallet" server flag, Android, HasGooglePay,
        /// HasTicketExportToGoogleWallet and a Google exporter. Apple export needs "AppleWallet",
        /// iOS, HasTicketExportToAppleWallet, an Apple exporter and a ticket helper. Because the
        /// platform checks exclude each other, at most one flag is true. The tuple lists Apple
        /// first.
        /// </summary>
        public async Task<(bool isAppleExportEnabled, bool isGoogleExportEnabled)> IsExportToWalletEnabled()
        {
            var isGoogleExportEnabled = false;
            var isAppleExportEnabled = false;

            var webApiFeatures = await _webApiFeatureFlagsHelper?.GetWebApiFeatureFlags();

            //Is google wallet export enabled
            if (webApiFeatures.Contains("GoogleWallet") &&
                _platformService.GetPlatform() == Platform.Android &&
                _featureFlags.HasGooglePay &&
                _featureFlags.HasTicketExportToGoogleWallet &&
                _externalGoogleWalletExporter != null)
            {
                isGoogleExportEnabled = true;
            }

            //Is apple wallet export enabled
            if (webApiFeatures.Contains("AppleWallet") &&
                _platformService.GetPlatform() == Platform.iOS &&
                _featureFlags.HasTicketExportToAppleWallet &&
                _externalAppleWalletExporter != null &&
                _ticketHelper != null)
            {
                isAppleExportEnabled = true;
            }

            return (isAppleExportEnabled, isGoogleExportEnabled);
        }

        /// <summary>
        /// Export is offered only for tickets whose identification info and identification value
        /// are both invisible; a null ticket gives false.
        /// </summary>
        public bool IsExportEnabledForTicket(TicketItemModel ticketItem)
        {
            return ticketItem != null && ticketItem.IdentificationInfoVisibility == Core.Utilities.VisibilityState.Invisible && ticketItem.IdentificationValueVisibility == Core.Utilities.VisibilityState.Invisible;
        }

        /// <summary>
        /// A null or empty list returns at once without querying feature flags; otherwise the flags
        /// are fetched once for the whole list. Example: no invoice button, both identification
        /// fields invisible and Google enabled gives Visible; with the identification value visible
        /// it is Invisible unless the ticket has an invoice button.
        /// </summary>
        public async Task UpdateWalletExportStateForTicketList(List<TicketItemModel> ticketList)
        {
            if (ticketList != null && ticketList.Any())
            {
                var (isAppleExportEnabled, isGoogleExportEnabled) = await IsExportToWalletEnabled();
                foreach (var ticket in ticketList)
                {
                    ticket.InfoImageVisibility = _ticketHelper.HasInvoiceButton(ticket.WalletItem) || (IsExportEnabledForTicket(ticket) && (isGoogleExportEnabled || isAppleExportEnabled)) ? Core.Utilities.VisibilityState.Visible : Core.Utilities.VisibilityState.Invisible;
                }
            }
        }
    }
}
