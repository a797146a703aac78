/*
 * Builds the ticket-history detail screen's info rows and action buttons. It replaces both with a
 * check-in layout only when the resolved feature flags are DordalioFeatureFlags with HasCiboNrw
 * set and the ticket's wallet item is of type CIBO. Otherwise it defers to the base class. The
 * check-in button's command moves the main view to the check-in tab and, if the check-in service
 * reports an active check-in, opens a checkout dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Dordalio.ViewModels
{
    /// <summary>
    /// Dordalio variant of the single-ticket history screen. For tickets with the check-in feature
    /// on, it shows its own info rows and adds a check-in button.
    /// </summary>
    public class DordalioSingleTicketHistoryViewModel : Common.ViewModels.SingleTicketHistoryViewModel
    {
        /// <summary>
        /// Reads the global current context rather than the app passed to the constructor; the flag
        /// lookups and resource strings below all go through it.
        /// </summary>
        protected IAppContext App => CoreApp.Current;
        #region Constructors and Destructors

        /// <summary>
        /// Every base dependency except ticketItemHelper is resolved from the given app container
        /// at construction time.
        /// </summary>
        public DordalioSingleTicketHistoryViewModel(IAppContext app, Module.TicketingApp.ProductService.ITicketItemHelper ticketItemHelper) :
            base(app.Resolve<ICoreApp>(), ticketItemHelper, app.Resolve<SingleTicketHistoryViewModelConfig>(), app.Resolve<IFavouriteTicketsService>(),
                app.Resolve<Common.Services.ICommonProductService>(), app.Resolve<Core.Contracts.IFeatureFlags>(), app.Resolve<IVasWebApi>(), app.Resolve<IGlobalCommands>())
        {

        } 
        #endregion

        /// <summary>
        /// Picks the row set per ticket; both this method and ProvideTicketActions test the same
        /// two conditions, so info rows and actions switch layout together.
        /// </summary>
        protected override IEnumerable<MenuItem> ProvideTicketInfoItems(LabelValueColorsModel labelValueColors)
        {
            // The cast yields null when the registered flags are not DordalioFeatureFlags. The
            // null-conditional check then falls back to the base layout.
            DordalioFeatureFlags features = App.Resolve<Core.Contracts.IFeatureFlags>() as DordalioFeatureFlags;

            // Both conditions must hold: a CIBO item with the flag off, or the flag on with
            // another item type, gets the base rows.
            if (features?.HasCiboNrw == true && Ticket.WalletItem.ItemType == Module.TicketingApp.WalletItemType.CIBO)
            {
                // The returned sequence is a lazy iterator, so Ticket is read when the view
                // enumerates it, not here.
                return ProvideCiboTicketInfoItems(labelValueColors);
            }
            else
            {
                return base.ProvideTicketInfoItems(labelValueColors);
            }
        }

        /// <summary>
        /// Creates ticket information in the specific vda layout, suited for the passengers.
        /// </summary>
        private IEnumerable<MenuItem> ProvideCiboTicketInfoItems(LabelValueColorsModel labelValueColors)
        {
            // An empty or whitespace PriceString shows zero in the current culture's N format plus
            // a non-breaking space and euro sign, for example "0.00 €" under en-US.
            yield return new StyledLabelValueMenuItem(labelValueColors)
            {
                Title = App.GetResString(Text.FinishTicket_PriceAsString),
                SubTitle = string.IsNullOrWhiteSpace(Ticket.PriceString) ? $"{0.0f:N}\u00A0€" : Ticket.PriceString,
                ShowDivider = true
            };

            // The weekday name follows the current culture; hours use the 24-hour clock.
            yield return new StyledLabelValueMenuItem(labelValueColors)
            {
                Title = App.GetResString(DordalioText.CIBO_TRIP_DATA_VALID_FROM_DESCRIPTION),
                SubTitle = Ticket.Begin.ToString("ddd, dd.MM.yyyy - HH:mm"),
                ShowDivider = true
            };

            yield return new StyledLabelValueMenuItem(labelValueColors)
            {
                Title = App.GetResString(DordalioText.CIBO_TRIP_DATA_VALID_TO_DESCRIPTION),
                SubTitle = Ticket.ExpirationDate.ToString("ddd, dd.MM.yyyy - HH:mm"),
                ShowDivider = true
            };

            // The start row prefers FirstStopName and falls back to TravelOrigin; if both are
            // blank, no start row is produced at all.
            if (!string.IsNullOrWhiteSpace(Ticket.WalletItem.LayoutData.FirstStopName))
            {
                yield return new StyledLabelValueMenuItem(labelValueColors)
                {
                    Title = App.GetResString(DordalioText.CIBO_TRIP_DATA_START_STOP_DESCRIPTION),
                    SubTitle = Ticket.WalletItem.LayoutData.FirstStopName,
                    ShowDivider = true
                };
            }
            else if(!string.IsNullOrWhiteSpace(Ticket.WalletItem.LayoutData.TravelOrigin))
            {
                yield return new StyledLabelValueMenuItem(labelValueColors)
                {
                    Title = App.GetResString(DordalioText.CIBO_TRIP_DATA_START_STOP_DESCRIPTION),
                    SubTitle = Ticket.WalletItem.LayoutData.TravelOrigin,
                    ShowDivider = true
                };
            }

            // The destination row has no fallback and is left out when TravelDestination is blank.
            if (!string.IsNullOrWhiteSpace(Ticket.WalletItem.LayoutData.TravelDestination))
            {
                yield return new StyledLabelValueMenuItem(labelValueColors)
                {
                    Title = App.GetResString(DordalioText.CIBO_TRIP_DATA_DESTINATION_STOP_DESCRIPTION),
                    SubTitle = Ticket.WalletItem.LayoutData.TravelDestination,
                    ShowDivider = true
                };
            }

            // The tariff-level row appears only when DruckPreisstufe has text, so a CIBO ticket
            // yields between three and six rows.
            if (!string.IsNullOrWhiteSpace(Ticket.WalletItem.LayoutData.DruckPreisstufe))
            {
                yield return new StyledLabelValueMenuItem(labelValueColors)
                {
                    Title = App.GetResString(Text.FinishTicket_TarifpunktAsString),
                    SubTitle = Ticket.WalletItem.LayoutData.DruckPreisstufe,
                    ShowDivider = true
                };
            }
        }

        /// <summary>
        /// The tab switch and the checkout dialog are independent: the checkout dialog is still
        /// shown when no main view or no check-in tab is found.
        /// </summary>
        private async Task OpenCheckIn()
        {
            IViewModel vm = CoreApp.Current?.Presenter.MainViewModel;

            if (vm is Common.ViewModels.MainViewModel mainViewModel)
            {
                int tabIndex = mainViewModel.Tabs.GetTabIndex<ViewModels.CiboViewModels.DordalioCheckInAndCheckedInViewModel>();
                // A negative index means the main view has no check-in tab, so dialogs stay open
                // and the tab is left unchanged.
                if (tabIndex >= 0)
                {
                    // Open dialogs are dismissed before the tab index changes, so the switched tab
                    // is not left behind a dialog.
                    await CoreApp.Current.Presenter.DismissAllDialogsAsync();
                    mainViewModel.CurrentTabIndex = tabIndex;
                }
            }

            IPeldaViaService peldaViaService = CoreApp.GetService<IPeldaViaService>();

            // A missing service (null) or one that is not checked in skips the checkout dialog.
            if (peldaViaService?.IsCheckedIn == true)
            {
                // The checkout view model gets the context resolved from the container and null
                // for its second argument.
                var checkoutViewModel = new ViewModels.CiboViewModels.DordalioCiboCheckOutViewModel(Ralranor.App.Core.CoreApp.Resolve<IAppContext>(), null);
                await CoreApp.Current.Presenter.PresentDialogAsync(checkoutViewModel, null);
            }
        }

        private IEnumerable<MenuItem> ProvideCiboTicketActions()
        {
            // The button uses default colors but overrides background and icon color with the
            // history-item theme colors.
            StyledButtonMenuItem btnGoToCheckIn = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.DEFAULT, null)
            {
                BackgroundColor = CommonColor.SingleTicketHistoryItemBackground,
                TestAutomationId = "CheckInButton",
                Title = App.GetResString(DordalioText.CIBO_GO_TO_CHECKIN),
                TitleImageResource = Dordalio.Theme.DordalioImageRessource.ICON_CHECK_IN,
                TitleImageColor = CommonColor.ButtonDefaultContent
            };
            // The command is set after construction because it takes the button itself as its
            // first argument.
            btnGoToCheckIn.ButtonCommand = new AsyncCommand(btnGoToCheckIn, async () =>
            {
                await OpenCheckIn();
            });

            yield return btnGoToCheckIn;
        }

        /// <summary>
        /// The check-in button is prepended, so it comes before every base action.
        /// </summary>
        protected override IEnumerable<MenuItem> ProvideTicketActions()
        {
            DordalioFeatureFlags features = App.Resolve<Core.Contracts.IFeatureFlags>() as DordalioFeatureFlags;

            if (features?.HasCiboNrw == true && Ticket.WalletItem.ItemType == Module.TicketingApp.WalletItemType.CIBO)
            {
                // Concat keeps the result lazy, so neither the button nor the base actions are
                // built until the view enumerates them.
                return ProvideCiboTicketActions().Concat(base.ProvideTicketActions());
            }
            else
            {
                return base.ProvideTicketActions();
            }
        }
    }
}
