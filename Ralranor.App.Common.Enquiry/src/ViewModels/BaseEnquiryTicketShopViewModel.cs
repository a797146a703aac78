/*
 * Shows the ticket products of one travel connection as a list of visible product groups, with
 * start, via and destination labels and icons. Assigning ConnectionModel triggers
 * ReloadTicketShop, which has the product service build presentation groups from the connection's
 * products, drops some group types, hides empty groups and refills the inherited
 * GroupPresentationList. The icon properties ask the ITypeConverter service to map a location type
 * to an image on every read. The text and location properties read through ConnectionModel, so
 * they expect it to be set before bindings query them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.UITest.Shared;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels {
    public class BaseEnquiryTicketShopViewModel : BaseTicketShopViewModel, IBaseEnquiryTicketShopViewModel {
        public BaseEnquiryTicketShopViewModel (ICoreApp coreApp, IShoppingCart shoppingCart,
                                               ICommonProductService commonProductService, IRecentTicketService recentTicketService,
                                               IBundleTicketService bundleTicketService,
                                               IBundleTicketStore bundleTicketStore, IPlatformService platformService, IAppStoreHelper appStoreHelper, IExternalBrowserService externalBrowserService) : base (coreApp, shoppingCart, commonProductService, recentTicketService, bundleTicketService, bundleTicketStore, platformService, appStoreHelper, externalBrowserService) {
            // The back command dismisses this view model from the presenter's dialogs.
            BackCommand = new AsyncCommand (async () => {
                await Presenter.DismissDialogAsync (this);
            });
            // Runs while ConnectionModel is usually still unset, because properties are assigned only
            // after construction; the shop is then loaded when ConnectionModel is assigned.
            if (ConnectionModel != null) {
                ReloadTicketShop ();
            }
        }

        private ConnectionModel connectionModel;
        public ConnectionModel ConnectionModel {
            get { return connectionModel; }
            set {
                // The field is stored before reloading because ReloadTicketShop reads
                // ConnectionModel through this property. Assigning null only clears the field, so
                // the groups from the previous connection stay in GroupPresentationList.
                connectionModel = value;
                if (value != null) {
                    ReloadTicketShop ();
                }
            }
        }
        public TravelPoint ViaPoint { get; set; }

        public ICommand BackCommand { get; }
        public bool BackImageHidden { get; set; }

        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;
        /// <summary>
        /// Recomputed on each read and never cached; null when the connection has no destination.
        /// </summary>
        public IImage DestinationImage {
            get {
                if (DestinationLocation != null) {
                    return (IImage) CoreApp.GetService<ITypeConverter> ().ConvertType (typeof (TypedLocationTypeEnum), typeof (IImage), DestinationLocation.Type);
                }

                return null;
            }
        }

        public IImage StartImage {
            get {
                if (StartLocation != null) {
                    return (IImage) CoreApp.GetService<ITypeConverter> ().ConvertType (typeof (TypedLocationTypeEnum), typeof (IImage), StartLocation.Type);
                }

                return null;
            }
        }

        public IImage ViaImage {
            get {
                if (ViaPoint != null) {
                    return (IImage) CoreApp.GetService<ITypeConverter> ().ConvertType (typeof (TypedLocationTypeEnum), typeof (IImage), ((TypedLocation) ViaPoint).Type);
                }

                return null;
            }
        }

        public string DestinationText {
            get {
                return ConnectionModel.DestinationString;
            }
        }

        /// <summary>
        /// Replaces the base value with a fixed false.
        /// </summary>
        public override bool IsUserDismissable { get; } = false;

        public string StartText {
            get {
                return ConnectionModel.StartString;
            }
        }

        public string ViaText {
            get {
                // A null ViaPoint yields an empty string, which ViaVisibility treats as hidden.
                return ((TypedLocation) ViaPoint)?.Name ?? "";
            }
        }

        public VisibilityState ViaVisibility {
            get {
                // Visible only when both an icon and a non-blank name exist. A via point whose
                // type converts to a null image stays hidden even if it has a name.
                if (ViaImage == null || string.IsNullOrWhiteSpace (ViaText)) {
                    return (VisibilityState.Hidden);
                }

                return (VisibilityState.Visible);
            }
        }

        private TypedLocation DestinationLocation {
            get {
                // Dereferences ConnectionModel.Connection without a null check; the image getters
                // test only the returned location for null.
                return ConnectionModel.Connection.Destination;
            }
        }

        private TypedLocation StartLocation {
            get {
                return ConnectionModel.Connection.Start;
            }
        }

        #region IBaseTicketShopViewModel implementation

        /// <summary>
        /// Does all its work synchronously and returns an already completed task.
        /// </summary>
        public override Task ReloadTicketShop () {

            var groupPresentationLists = new List<GroupModelWithSubGroups> ();

            // Only the first element of each tuple the service returns is kept.
            var productPresentationGroups = ProductService.CreateProductPresentationGroups (ConnectionModel.Products, false, false, ConnectionModel.ScheduledDepartureTime).Select (g => g.Item1).ToList ();
            // The list is emptied before any group is built and refilled by ReplaceAll below.
            GroupPresentationList.Clear ();
            // Falls back to a default configuration when no ProductPresentationConfig service is
            // registered.
            var productPresentationCfg = CoreApp.GetService<ProductPresentationConfig> () ?? new ProductPresentationConfig ();

            foreach (var productPresentationGroup in productPresentationGroups) {
                // The test id comes from the group title, so a group titled "Zones" gets
                // "Group_Zones". Two groups with the same title get the same id.
                GroupModelWithSubGroups groupModelWithSubGroup = new GroupModelWithSubGroups (CoreApp, productPresentationCfg, productPresentationGroup, new UITestAutomation.Id ("Group_" + productPresentationGroup.Title)) { IsVertical = productPresentationGroup.Type == ProductPresentationGroupType.Product_one_by_row };
                // Express ticket groups and one-per-row product groups never reach the list, so
                // only the remaining group types are shown.
                if (productPresentationGroup.Type != ProductPresentationGroupType.Express_Ticket_Group && productPresentationGroup.Type != ProductPresentationGroupType.Product_one_by_row) {
                    groupPresentationLists.Add (groupModelWithSubGroup);
                }
            }

            // A group is hidden only when both counts are exactly zero. If either list is null,
            // the lifted comparison null == 0 is false, so the group stays visible.
            groupPresentationLists.Where (group => group.ProductList?.Count == 0 && group.ProductGroupRefTypes?.Count == 0).ToList ().ForEach (group => group.IsVisible = false);
            // Only groups still marked visible are copied into GroupPresentationList.
            GroupPresentationList.ReplaceAll (groupPresentationLists.Where (g => g.IsVisible).ToList ());
            // Raises a change for the property itself so that bindings to GroupPresentationList
            // read it again.
            OnPropertyChanged (nameof (GroupPresentationList));
            return Task.CompletedTask;
        }

        protected override void BundleTicketsChanged (object sender, EventArgs e) {

        }

        #endregion
    }
}
