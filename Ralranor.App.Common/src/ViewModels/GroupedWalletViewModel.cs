/*
 * Shows the wallet's tickets as one flat list, where tickets with more than one entitlement are
 * wrapped in BundleTicketItemModel and the rest stay TicketItemModel. NotifyChangeTicketStoreAsync
 * rebuilds TicketList from the wallet service's database items. OnTimerElapsed later refreshes
 * each entry's state on the UI thread and removes expired ones. Both pause Timer while they work
 * and then set it back to Updating. JumpToTicket and OpenTicketFullscreenCommand search or unwrap
 * both kinds of entry before handing off to the base wallet logic, and OpenFavoriteTicketsCommand
 * presents a dialog filled from the favourites service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels
{
    public class GroupedWalletViewModel : WalletViewModel, IGroupedWalletViewModel
    {
        /// <summary>
        /// Passed to each BundleTicketItemModel this class creates when it wraps a
        /// multi-entitlement ticket.
        /// </summary>
        private readonly EntitlementContainerConfig _entitlementContainerConfig;

        public GroupedWalletViewModel(ICoreApp coreApp, TabViewModel.TabViewModelConfig config,
            ITicketItemHelper ticketItemHelper, ITimeService timeService,
            IConnectivityChecker connectivityChecker, IBundleTicketService bundleTicketService, IPendingTransactionsHelper pendingTransactionsHelper,
            IFeatureFlags featureFlags, ITicketingServiceApp ticketingServiceApp, IKeyValueDatabase keyValueDatabase,
            IVasWebApi vasWebApi, ITicketExportToWalletHelper ticketExportToWalletHelper, IBundleTicketStore bundleTicketStore, IWalletService walletService, 
            EntitlementContainerConfig entitlementContainerConfig,
            IFavouriteTicketsService favouriteTicketsService
        )
            : base(coreApp, config, ticketItemHelper, timeService, connectivityChecker,
                bundleTicketService, pendingTransactionsHelper, featureFlags, ticketingServiceApp, keyValueDatabase, vasWebApi,
                ticketExportToWalletHelper, bundleTicketStore, walletService)
        {
            _entitlementContainerConfig = entitlementContainerConfig;
            // Callers may pass either list entry type: a bundle is unwrapped to its TicketItem,
            // and any other parameter type or an empty parameter list does nothing. The call goes
            // through base.OpenTicketFullscreenCommand, which reads the base class property rather
            // than this override; without base the command would invoke itself.
            OpenTicketFullscreenCommand = new AsyncCommand(async (s, param) =>
            {
                var ticketItem = param.FirstOrDefault() as TicketItemModel ??
                                 (param.FirstOrDefault() as BundleTicketItemModel)?.TicketItem;
                if(ticketItem != null)
                    await base.OpenTicketFullscreenCommand.Execute(ticketItem);
            }); 
            
            // Fetches the favourites on each run, resolves the favourites view model from CoreApp,
            // gives it the list and presents it as a dialog.
            OpenFavoriteTicketsCommand = new AsyncCommand(async () =>
            {
                var ticketsList = await favouriteTicketsService.GetFavouriteTicketsAsync();
                
                var favouriteTickets = ticketsList;
                var favouriteViewModel = CoreApp.GetService<IFavouriteTicketsViewModel>();
                favouriteViewModel.FavouriteTicketsList = favouriteTickets;
                await Presenter.PresentDialogAsync(favouriteViewModel);
            });
        }

        public override async Task NotifyChangeTicketStoreAsync()
        {
            // Stopping the timer keeps OnTimerElapsed from updating or removing entries while the
            // list is rebuilt; it is restarted at the end only if Updating is true.
            Timer.Enabled = false;

            var walletDbItems = _walletService.GetWalletDbItems()!;
            
            // get the new tickets
            var newTicketsList = walletDbItems.Select(item =>
            {
                var layoutData = item.LayoutData;
                // A missing ValidFrom or ValidTo becomes the default value of its type instead of
                // failing; LayoutData itself is assumed to be present.
                return new TicketItemModel(CoreApp, item, layoutData!.ValidFrom.GetValueOrDefault(), layoutData!.ValidTo.GetValueOrDefault());
            }).ToList();

            // Runs on the plain TicketItemModel list, before any model is wrapped in a bundle.
            await TicketExportToWalletHelper.UpdateWalletExportStateForTicketList(newTicketsList);

            // Active tickets with MaxEntitlements above 1 become bundle entries, while active ones
            // with 1 or fewer stay single and are sorted newest ValidFrom first.
            var amountCards = newTicketsList
                .Where(t => t.State == TicketState.Active && t.WalletItem.MaxEntitlements > 1).Select(bt =>
                    new BundleTicketItemModel(_entitlementContainerConfig, bt)).ToList();
            var singleActive = newTicketsList
                .Where(t => t.State == TicketState.Active && !(t.WalletItem.MaxEntitlements > 1))
                .OrderByDescending(t => t.ValidFrom).ToList();
            // Holds the active singles followed by the active bundles, typed as MonitoredObject so
            // both kinds can share one list.
            var singleFutureAndExpired =
                new List<MonitoredObject>(singleActive);
            singleFutureAndExpired.AddRange(amountCards);

            // Both kinds are sorted together by ValidFrom, newest first, and a bundle's date is
            // read from its inner TicketItem.
            var completeList = singleFutureAndExpired.OrderByDescending(t => t is TicketItemModel ? ((TicketItemModel)t).ValidFrom : ((BundleTicketItemModel)t).TicketItem.ValidFrom).ToList();
            // Tickets that are not Active come after the active ones: singles with the oldest
            // ValidFrom first, then multi-entitlement ones as bundles in source order.
            var singleUpcoming = newTicketsList
                .Where(t => t.State != TicketState.Active && !(t.WalletItem.MaxEntitlements > 1)).OrderBy(t => t.ValidFrom)
                .ToList();

            var upcomingAmounts = newTicketsList.Where(t => t.State != TicketState.Active && t.WalletItem.MaxEntitlements > 1).Select(bt => new BundleTicketItemModel(_entitlementContainerConfig, bt)).ToList();

            // Example: an active single from 10:00, an active bundle from 11:00, inactive singles
            // from 12:00 and 09:00 and one inactive bundle give the order bundle 11:00, single
            // 10:00, single 09:00, single 12:00, inactive bundle.
            var completeList2 = completeList.Concat(singleUpcoming).Concat(upcomingAmounts).ToList();
            
            // Each entry's ticket is updated before the list is published; bundles are updated
            // through their inner TicketItem.
            foreach (var t in completeList2)
            {
                if (t is TicketItemModel ticket)
                    ticket.Update();
                else if(t is BundleTicketItemModel bundleTicket)
                    bundleTicket.TicketItem.Update();
            }
            
            TicketList.ReplaceAll(completeList2);

            // The add-bundle-ticket button is added only when the flag is on and the bundle ticket
            // service returns at least one ticket, and always after the list has been replaced.
            if(FeatureFlags.ShowAvailableBundleTicketsInWallet)
            {
                var bundleTickets = BundleTicketService.GetBundleTickets();
                if(bundleTickets.Any())
                    AddBundleTicketButton();
            }
            
            Timer.Enabled = Updating;
            // Tells bindings to re-read these two properties now that the list has changed.
            OnManyPropertiesChanged(nameof(CredentialsInputVisibility), nameof(NoActiveTickets));

            // If a full-screen ticket view is on top, it receives the wallet item of the rebuilt
            // single entry with the same ExternalTicketId. Bundle entries are not searched, and
            // when nothing matches the view is left as it was.
            switch (Presenter?.TopViewModel)
            {
                case FullScreenTicketViewModel fullScreenTicketViewModel:
                    var ticketModel = TicketList.OfType<TicketItemModel>().FirstOrDefault(t => t.WalletItem.ExternalTicketId == fullScreenTicketViewModel.TicketModel.WalletItem.ExternalTicketId);
                    if(ticketModel != null)
                        fullScreenTicketViewModel.UpdateTicket(ticketModel.WalletItem);
                    break;
            }
        }

        public virtual ICommand OpenFavoriteTicketsCommand { get; }

        public override ICommand OpenTicketFullscreenCommand { get; }

        public IUITestAutomationId FavoriteButtonTestAutomatedTestId => UITestAutomation.TicketWalletView.TicketFavoritesButtonTestAutomatedTestId;
        
        public virtual IColor FavoriteButtonColor => Theme.CommonColor.WalletFavoriteButton;

        public override async Task JumpToTicket(string? ticketId, bool isNewPurchase = false)
        {
            if (!string.IsNullOrWhiteSpace(ticketId))
            {
                // Bundles are searched before single tickets, both matched by LayoutData.TicketId.
                // A blank or whitespace id skips the search and goes straight to the base method.
                MonitoredObject? ticketToOpen = TicketList.OfType<BundleTicketItemModel>()
                    .FirstOrDefault(t => t.TicketItem?.WalletItem?.LayoutData?.TicketId == ticketId);
                ticketToOpen ??= TicketList.OfType<TicketItemModel>()
                    .FirstOrDefault(t => t.WalletItem?.LayoutData.TicketId == ticketId);
                // Set to -1 when nothing matched, which then fails the range check.
                int ticketIndex = ticketToOpen is not null? TicketList.IndexOf(ticketToOpen) : -1;

                if (ticketIndex >= 0 && ticketIndex < TicketList.Count)
                {
                    // ItemPosition is left alone once UserDidScrolled is set.
                    if (!UserDidScrolled)
                    {
                        ItemPosition = ticketIndex;
                    }

                    if (isNewPurchase)
                    {
                        // For a new purchase the export-info check receives a TicketItemModel,
                        // unwrapped from a bundle when needed.
                        await CheckForWalletExportInfoDialog(ticketToOpen is BundleTicketItemModel? ((BundleTicketItemModel)ticketToOpen)?.TicketItem : ticketToOpen as TicketItemModel);
                    }

                    // A match returns here without calling the base method. Only a blank id or no
                    // match reaches the base call, and that call passes no isNewPurchase, so it
                    // uses its default false.
                    return;
                }
            }
            
            await base.JumpToTicket(ticketId);
        }

        protected override void OnTimerElapsed()
        {
            // The work is queued on the UI thread, and this method returns without waiting for it.
            CoreApp.GetService<IUIThreadInvoker>().RunOnUIThreadAsync(() =>
            {
                Timer.Enabled = false;

                var tempExpiredTickets = new List<MonitoredObject>();

                foreach (var m in TicketList)
                {
                    // The assignment inside the condition reuses the pattern variable ticket for a
                    // bundle's inner TicketItem, so one body handles both entry types. A bundle
                    // whose TicketItem is null is skipped.
                    if (m is TicketItemModel ticket || (m is BundleTicketItemModel bt && (ticket = bt.TicketItem) != null) )
                    {
                        ticket.Update();

                        if (ticket.State == TicketState.Expired)
                            tempExpiredTickets.Add(ticket);
                    }
                }

                // Expired tickets are collected during the loop and removed afterwards, because
                // removing from TicketList while enumerating it would break the enumeration.
                if (tempExpiredTickets.Count > 0)
                {
                    TicketList.RemoveRange(tempExpiredTickets);
                }
                
                Timer.Enabled = Updating;
            });
        }
    }
}
