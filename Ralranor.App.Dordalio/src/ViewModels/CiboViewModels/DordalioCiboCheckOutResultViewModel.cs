/*
 * Builds the read-only summary screen shown after a checkout from the given check-in data,
 * checkout data and ticket. The constructor stores these values and wires the back command to
 * dismiss this dialog. It then fills a private item list once, in a fixed order: spacing, a
 * completion header, spacing, an overview section with the trip data, a price breakdown section,
 * spacing and a contact block. The list is then wrapped as the MenuItems data source.
 */
using System.Collections.Generic;
using Ralranor.App.Common;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Dordalio.Models.CiboModels;
using Ralranor.App.Dordalio.Utilities;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels
{
    public class DordalioCiboCheckOutResultViewModel : MenuViewModel
    {
        protected IAppContext App => CoreApp.Current;
        private readonly CiboCheckInData? _checkInData;
        private readonly CiboCheckOutData? _checkOutData;
        private readonly CiboTicket? _ciboTicket;
        private readonly ObservableList<MenuItem> _menuItems = new ObservableList<MenuItem>();

        public DordalioCiboCheckOutResultViewModel(IAppContext app, CiboCheckInData? checkInData, CiboCheckOutData? checkOutData, CiboTicket ciboTicket, List<MenuItem>? items = null)
            : base(app.Resolve<ICoreApp>())
        {
            Title = App.GetResString(DordalioText.CIBO_CHECKOUT_VIEW_TITLE);
            _checkInData = checkInData;
            _checkOutData = checkOutData;
            _ciboTicket = ciboTicket;
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () => await App.Presenter.DismissDialogAsync(this));
            // The list is filled before MenuItems wraps it, so the data source starts with its
            // complete content.
            SetupDatasource();
            MenuItems = new InMemoryDataSource<MenuItem>(_menuItems);
        }

        private void SetupDatasource()
        {
            var header = new CiboCheckOutCompleteModel();
            // The ! operators only silence nullable warnings; at run time the stored check-in data
            // and ticket are passed on unchanged, null or not, and the checkout data may be null.
            var tripData = new CiboTripDataModel(_checkInData!, _ciboTicket!, _checkOutData);
            var priceData = new CiboPriceListingModel(_checkOutData);
            var messageModel = new CiboContactModel();

            // Placeholder items with Spacing 25 act as vertical gaps between the sections.
            _menuItems.Add(new StyledPlaceholderMenuItem(CoreApp) { Spacing = 25 });
            _menuItems.Add(header);
            _menuItems.Add(new StyledPlaceholderMenuItem(CoreApp) { Spacing = 25 });
            _menuItems.AddRange(CiboUiHelper.CreateHeaderWithPlaceholder(headerTitle: CoreApp.Current.GetResString(DordalioText.CIBO_OVERVIEW)));
            _menuItems.Add(tripData);
            _menuItems.AddRange(CiboUiHelper.CreateHeaderWithPlaceholder(headerTitle: CoreApp.Current.GetResString(DordalioText.CIBO_TRAVEL_PRICE_BREAKDOWN_DESCRIPTION)));
            _menuItems.Add(priceData);
            _menuItems.Add(new StyledPlaceholderMenuItem(CoreApp) { Spacing = 25 });
            _menuItems.Add(messageModel);
        }
    }
}
