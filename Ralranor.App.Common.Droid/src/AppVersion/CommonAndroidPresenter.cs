/*
 * Tells an Android app which view, layout resource and activity type display each view model
 * interface, and which row layout to use for each list item data model. Initialize sets portrait
 * orientation and a hidden soft keyboard on the inherited ActivitySettings. It then registers
 * three kinds of mapping: view model to a dedicated view class, view model to a generic view with
 * a layout and an optional activity type, and a fragment factory for the ticket shop.
 * ProvideListItemLayout tests the item's type first and only then the hosting view model,
 * returning 0 when nothing matches. The constructor does not call Initialize, so a derived
 * presenter must call it before these mappings exist.
 */
using Android.Views;
using AndroidX.Fragment.App;
using Ralranor.App.Common;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Droid.Views;
using Ralranor.App.Common.Droid.Views.Dialogs;
using Ralranor.App.Common.Droid.Views.Generic;
using Ralranor.App.Common.Droid.Views.Product;
using Ralranor.App.Common.Droid.Views.Settings;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Common.ViewModels.Payment;
using Ralranor.App.Common.ViewModels.PinViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ViewModels.TermsUpdate;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.MenuItems;
using Ralranor.App.Core.Architecture;
using IResetPinViewModel = Ralranor.App.Core.Contracts.IResetPinViewModel;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Services.Fingerprint;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.WebView;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Ralranor.App.Common.Droid.AppVersion
{
    /// <summary>
    /// Abstract, so only a derived presenter is created; it can override the virtual hooks below
    /// and extend Initialize.
    /// </summary>
    public abstract class CommonAndroidPresenter : AndroidPresenter
    {
        /// <summary>
        /// Only hands both services to AndroidPresenter; no mapping or activity setting is made
        /// here.
        /// </summary>
        public CommonAndroidPresenter(ICoreApp coreApp, IAppLog appLog)
            : base(coreApp, appLog)
        {
        }

        /// <summary>
        /// An override that still needs the shared mappings must call this base method as well as
        /// adding its own.
        /// </summary>
        protected virtual void Initialize()
        {
            AppLog.Info("#-------------->>>>> CommonAndroidPresenter - Initialize");

            // ActivitySettings is inherited state, and both values are set before any association
            // is registered.
            ActivitySettings.Orientation = Android.Content.PM.ScreenOrientation.Portrait;
            // StateHidden asks Android to keep the soft keyboard hidden when the window gains
            // focus.
            ActivitySettings.Input = SoftInput.StateHidden;

            // Associations without a layout argument map the view model to a view class only;
            // those with a Resource.Layout argument also name the layout to inflate.
            AddModelToViewAssociation<IBarcodeViewModel, BarcodeView>();
            AddModelToViewAssociation<ICustomerNotificationViewModel, CustomerNotificationView>();
            AddModelToViewAssociation<IErrorDialogViewModel, ErrorDialogView>();
            AddModelToViewAssociation<IFingerprintServiceViewModel, FingerprintServiceView>();
            AddModelToViewAssociation<IImageDialogViewModel, ImageDialogView>();
            AddModelToViewAssociation<IInfoDialogViewModel, InfoDialogView>();
            AddModelToViewAssociation<IListSelectionDialogViewModel, DefaultListSelectionDialogView>(Resource.Layout.view_list_selection_dialog);
            AddModelToViewAssociation<IListSelectionDropDownViewModel, ListSelectionDropDownView>();

            // Onboarding
            AddModelToViewAssociation<IOnboardingFrameViewModel, OnboardingView>(Resource.Layout.view_onboarding);

            // Product
            AddModelToViewAssociation<IProductDisplayViewModel, ProductDisplayView>(Resource.Layout.view_product);

            // Ticket History
            AddModelToViewAssociation<ITicketHistoryViewModel, TicketHistoryView>(Resource.Layout.view_ticket_history);
            // Both ticket info interfaces map to the same TicketInfoDialogView class, so that view
            // has to serve either view model.
            AddModelToViewAssociation<ITicketInfoDialogViewModel, TicketInfoDialogView>();
            AddModelToViewAssociation<ITicketInfoExportDialogViewModel, TicketInfoDialogView>();

            // WebView
            AddModelToViewAssociation<IWebViewTaskViewModel, WebViewTaskView>(Resource.Layout.view_web_task);

            // Generic associations give only a view model and a layout. The optional second
            // argument names the activity type that hosts the view, such as
            // GenericKeyboardOpenedActivity or GenericAdjustResizeActivity. Entries without it
            // pass no activity type.
            AddModelToGenericViewAssociation<IAddressViewModel>(Resource.Layout.view_address);
            AddModelToGenericViewAssociation<IAmazonPayViewModel>(Resource.Layout.view_generic_menu_items, typeof(GenericKeyboardOpenedActivity));
            AddModelToGenericViewAssociation<IAskPermissionViewModel>(Resource.Layout.view_ask_permission);
            AddModelToGenericViewAssociation<IBundleTicketViewModel>(Resource.Layout.view_bundle_tickets);
            AddModelToGenericViewAssociation<ICreditCardOrDebitViewModel>(Resource.Layout.view_generic_menu_items, typeof(GenericKeyboardOpenedActivity));
            AddModelToGenericViewAssociation<ICreditCardWebRegistrationViewModel>(Resource.Layout.view_generic_menu_items, typeof(GenericKeyboardOpenedActivity));
            AddModelToGenericViewAssociation<IDefaultMyProfileViewModel>(Resource.Layout.view_profile, typeof(GenericAdjustResizeActivity));
            AddModelToGenericViewAssociation<IFavouriteTicketsViewModel>(Resource.Layout.view_favorites);
            AddModelToGenericViewAssociation<IFullScreenTicketViewModel>(Resource.Layout.view_full_screen_ticket);
            // Many view models share view_generic_menu_items. They differ only in the view model
            // bound to it and, for some, the hosting activity.
            AddModelToGenericViewAssociation<IGooglePayViewModel>(Resource.Layout.view_generic_menu_items);
            AddModelToGenericViewAssociation<IForgotPasswordViewModel>(Resource.Layout.view_generic_menu_items);
            AddModelToGenericViewAssociation<IHelpViewModel>(Resource.Layout.view_help);
            AddModelToGenericViewAssociation<ILegalViewModel>(Resource.Layout.view_legal);
            AddModelToGenericViewAssociation<IOpenSourceLicensesViewModel>(Resource.Layout.view_generic_menu_items);
            AddModelToGenericViewAssociation<IPayMethodsViewModel>(Resource.Layout.view_pay_methods);
            AddModelToGenericViewAssociation<IPayPalViewModel>(Resource.Layout.view_generic_menu_items);
            AddModelToGenericViewAssociation<IPinAuthenticationViewModel>(Resource.Layout.view_pin_input, typeof(GenericKeyboardOpenedActivity));
            AddModelToGenericViewAssociation<IPinSetupViewModel>(Resource.Layout.view_pin_input, typeof(GenericKeyboardOpenedActivity));
            AddModelToGenericViewAssociation<IPrepaidViewModel>(Resource.Layout.view_generic_menu_items, typeof(GenericKeyboardOpenedActivity));
            AddModelToGenericViewAssociation<IRegisterPayMethodViewModel>(Resource.Layout.view_register_pay_method);
            AddModelToGenericViewAssociation<IResetPinViewModel>(Resource.Layout.view_generic_menu_items);
            AddModelToGenericViewAssociation<ISepaWebRegistrationViewModel>(Resource.Layout.view_generic_menu_items, typeof(GenericKeyboardOpenedActivity));
            AddModelToGenericViewAssociation<ISingleOpenSourceLicenseViewModel>(Resource.Layout.view_generic_menu_items);
            // This one uses view_common_generic_menu_items, a different layout from the
            // view_generic_menu_items entries around it.
            AddModelToGenericViewAssociation<ISingleTicketHistoryViewModel>(Resource.Layout.view_common_generic_menu_items);
            AddModelToGenericViewAssociation<ITermsUpdateViewModel>(Resource.Layout.view_generic_menu_items);

            // The tariff point search screen is hosted in GenericKeyboardOpenedActivity like the
            // PIN and payment entry screens.
            AddModelToGenericViewAssociation<ITariffPointSelectionSearchViewModel>(Resource.Layout.view_tariff_point_selection_search, typeof(GenericKeyboardOpenedActivity));

            // Unlike the other registrations, this one takes a factory. The lambda builds a new
            // TicketShopView from the given view model each time it is invoked.
            AddModelToFragmentFactoryAssociation<ITicketShopViewModel, TicketShopView>((ticketShopVm) => new TicketShopView(ticketShopVm));
        }

        /// <summary>
        /// Hook for derived presenters. The base returns null, so it names no view type for any
        /// view model.
        /// </summary>
        protected virtual Type ProvideViewTypeLayout(INotifyPropertyChanged viewModel)
        {
            return null;
        }

        /// <summary>
        /// Hook for derived presenters. The base returns 0, so it supplies no layout for any view
        /// model.
        /// </summary>
        protected virtual int ProvideLayout(INotifyPropertyChanged viewModel)
        {
            return 0;
        }

        /// <summary>
        /// Picks the row layout for one item. Cases are tested top to bottom and the first matching
        /// type wins; the compiler rejects a case that an earlier one already covers. A null item
        /// matches no type pattern and falls through to return 0.
        /// </summary>
        protected virtual int ProvideListItemLayout(INotifyPropertyChanged viewModel, object itemDataModel)
        {
            switch (itemDataModel)
            {
                case SingleTicketHistoryHeaderMenuItem _:
                    return Resource.Layout.menu_item_ticket_history_header;
                case ProductParameterApp _:
                    return Resource.Layout.list_item_product_parameter;
                case ShoppingCartSumMenuItem _:
                    return Resource.Layout.list_item_shopping_cart_sum;
                case PayMethodModel _:
                    return Resource.Layout.list_item_pay_method;
                case TicketInfoDialogModel _:
                    return Resource.Layout.dialog_item_ticket_info;
                case TariffZone _:
                    return Resource.Layout.list_item_tariff_zone;
                case SingleCheckOutTypeMenuItem _:
                    return Resource.Layout.list_item_single_checkout_type;
                case DropDownMenuItem _:
                    return Resource.Layout.menu_item_drop_down;
                case SingleDropDownSelectionModel _:
                    // This case also depends on the host. For example, a
                    // SingleDropDownSelectionModel shown by an IListSelectionDropDownViewModel
                    // whose IsPickerView is true gets list_item_drop_down. A non-picker, null or
                    // different view model gets list_item_single_drop_down.
                    var dId = viewModel as IListSelectionDropDownViewModel;
                    if (dId != null && dId.IsPickerView)
                    {
                        return Resource.Layout.list_item_drop_down;
                    }

                    return Resource.Layout.list_item_single_drop_down;
                case CountryModel _:
                    return Resource.Layout.list_item_country_model;
                // LinkingTextItem is tested before the general TextItem case, so a linking text
                // item never reaches the TextItem branch.
                case LinkingTextItem _:
                    return Resource.Layout.menu_item_linking_text;
                case TextItem _:
                    // Inside the TextItem case, a StyledTextMenuItem whose HasHtmlContent is true
                    // gets the HTML layout. Every other TextItem, including a styled one without
                    // HTML, gets menu_item_text.
                    if (itemDataModel is StyledTextMenuItem m2 && m2.HasHtmlContent)
                    {
                        return Resource.Layout.menu_item_text_html;
                    }

                    return Resource.Layout.menu_item_text;
                case LoadingIndicatorItem _:
                    return Resource.Layout.menu_item_loading_indicator;
                case TicketHistoryGroupHeaderItem _:
                    return Resource.Layout.menu_item_group_header;
                case StyledButtonMenuItem _:
                    return Resource.Layout.menu_item_styled_button;
                case RadioButtonElement _:
                    return Resource.Layout.radio_button;
                case ClosableListMenuItem _:
                    return Resource.Layout.menu_item_closable_list;
                case PlaceholderMenuItem _:
                    return Resource.Layout.menu_item_placeholder;
                case EntitlementsModel _:
                    return Resource.Layout.list_item_entitlement;
                case FavouriteTicket _:
                    return Resource.Layout.list_item_favorite;
                // The two-button header case comes before the plain styled header case and is
                // matched first.
                case StyledTwoButtonHeaderMenuItem _:
                    return Resource.Layout.menu_item_styled_two_button_header;
                case StyledHeaderMenuItem _:
                    return Resource.Layout.menu_item_styled_header;
                case LabelValueListMenuItem _:
                    return Resource.Layout.menu_item_labelvaluelist;
            }

            // Reached only when no type case matched. These rows depend on the host: a string item
            // inside an IListSelectionDialogViewModel gets list_item_drop_down_default. The same
            // string under any other view model goes on and ends with 0.
            if (viewModel is IListSelectionDialogViewModel)
            {
                if (itemDataModel is TariffPoint _)
                {
                    return Resource.Layout.list_item_drop_down_tariff_point;
                }

                if (itemDataModel is string _)
                {
                    return Resource.Layout.list_item_drop_down_default;
                }
            }

            // Image here is System.Drawing.Image. It gets the station symbol row only under either
            // tariff point selection view model; elsewhere it yields 0.
            if (viewModel is ITariffPointSelectionViewModel || viewModel is ITariffPointSelectionSearchViewModel)
            {
                if (itemDataModel is Image _)
                {
                    return Resource.Layout.list_item_station_symbol;
                }
            }

            // 0 means no layout was chosen for this item and host, the same "no value" the base
            // hooks above return.
            return 0;
        }
    }
}
