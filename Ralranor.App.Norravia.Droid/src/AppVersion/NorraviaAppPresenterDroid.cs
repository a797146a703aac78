/*
 * Maps view models and list-item data models to Android view types and layouts for the Norravia
 * app, and hands anything it does not map to the common presenter. The constructor sets the
 * toolbar id and then runs Initialize, which first lets the base and the common enquiry setup
 * register their associations and then adds the app's own. The last step of Initialize installs
 * the three Provide methods as the base's provider delegates. From then on each lookup goes
 * through these overrides: a match returns a Norravia type or layout, while a miss or a `break`
 * ends in the matching base method.
 */
using System;
using System.ComponentModel;
using Ralranor.App.Norravia.Droid.Views;
using Ralranor.App.Norravia.Models;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Norravia.ViewModels.Onboarding;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Droid.AppVersion;
using Ralranor.App.Common.Droid.Views;
using Ralranor.App.Common.Droid.Views.Dialogs;
using Ralranor.App.Common.Droid.Views.Generic;
using Ralranor.App.Common.Enquiry.Droid.Settings;
using Ralranor.App.Common.Enquiry.ViewModels;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Pdf;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.MenuItems;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Norravia.Droid.AppVersion
{
    /// <summary>
    /// Maps Norravia view models and list items to their views and layouts, and falls back to the
    /// common presenter for everything else.
    /// </summary>
    public class NorraviaAppPresenterDroid : CommonAndroidPresenter
    {
        /// <summary>
        /// Initialize is virtual and is called from this constructor, so an override in a further
        /// subclass would run before that subclass's own constructor body has executed.
        /// </summary>
        public NorraviaAppPresenterDroid(ICoreApp coreApp, IAppLog appLog) : base(coreApp, appLog)
        {
            // The toolbar id is assigned before Initialize, so anything that reads it during
            // initialization sees the app's toolbar.
            ToolBarResourceId = Resource.Id.toolbar;

            Initialize();
        }

        /// <summary>
        /// Only command-progress view models are handled here. Those that redirect externally get
        /// the view type that supports redirects, all other command-progress models get the plain
        /// one, and every other view model goes to the base.
        /// </summary>
        protected override Type ProvideViewTypeLayout(INotifyPropertyChanged viewModel)
        {
            if (viewModel is ICommandProgressViewModel commandViewModel)
            {
                if (commandViewModel.RedirectExternal)
                    return typeof(NorraviaCommandProgressViewRedirectSupported);
                return typeof(NorraviaCommandProgressView);
            }

            return base.ProvideViewTypeLayout(viewModel);
        }

        /// <summary>
        /// The tests run in order, so a view model that implements IMyNorraviaViewModel gets the
        /// main activity layout even if it also implements an onboarding interface. All three
        /// onboarding steps share one layout.
        /// </summary>
        protected override int ProvideLayout(INotifyPropertyChanged viewModel)
        {
            if (viewModel is IMyNorraviaViewModel)
                return Resource.Layout.layout_norravia_main_activity;

            if (viewModel is IThirdOnboardingViewModel)
                return Resource.Layout.layout_onboarding_default_activity_2;

            if (viewModel is ISecondOnboardingViewModel)
                return Resource.Layout.layout_onboarding_default_activity_2;

            if (viewModel is IFirstOnboardingViewModel)
                return Resource.Layout.layout_onboarding_default_activity_2;

            return base.ProvideLayout(viewModel);
        }

        /// <summary>
        /// Cases are tested top to bottom, so a guarded case such as a big-image
        /// ProductGroupTypeModel or an HTML StyledSwitchMenuItem has to stay above its unguarded
        /// sibling. A `break` skips the row layouts here and falls through to the list-selection
        /// dialog check and then to the base.
        /// </summary>
        protected override int ProvideListItemLayout(INotifyPropertyChanged viewModel, object itemDataModel)
        {
            switch (itemDataModel)
            {
                case GroupModelWithSubGroups _:
                    return Resource.Layout.listitem_pricelevel;
                case ProductGroupTypeModel { IsBigImage: true }:
                    return Resource.Layout.tab_item_big_image_checkable;
                case ProductGroupTypeModel _:
                    return Resource.Layout.generic_tab_item_checkable;

                case TicketItemModel _:
                    return Resource.Layout.listitem_ticket;

                case TicketHistoryModel _:
                    return Resource.Layout.listitem_ticket_history;

                case TicketHistoryFilterModel _:
                    return Resource.Layout.tab_item_text_vertical_checkable;

                case ProductParameterApp _:
                    return Resource.Layout.product_parameter_item;

                case SingleTicketModel _:
                    return Resource.Layout.single_ticket_item;
                // Only the dialog entry whose Id is exactly "SaveToGooglePay" gets the
                // history-item row. Any other Id breaks to the later checks.
                case TicketInfoDialogModel ticketInfoDialogModel:
                    if (ticketInfoDialogModel.Id == "SaveToGooglePay")
                        return Resource.Layout.single_ticket_history_item;
                    break;

                case AddNewPayMethodItem _:
                    return Resource.Layout.listitem_add_new_pay_method;

                // Pay methods get the icon-below row only inside a pay-methods screen. Elsewhere
                // they use whatever the later checks or the base provide.
                case PayMethodModel _:
                    if (viewModel is IPayMethodsViewModel)
                        return Resource.Layout.listitem_pay_method_icon_below;
                    break;

                case SinglePriceLevelModel _:
                    return Resource.Layout.productDialog_list_item;

                // Section headers in an enquiry search screen, and ticket-history group headers,
                // are left to the base. Every other header gets the plain section row.
                case HeaderItem _:
                    if (viewModel is IDefaultEnquirySearchViewModel ||
                        itemDataModel is TicketHistoryGroupHeaderItem)
                        break;
                    return Resource.Layout.listitem_section;

                case SingleCheckOutTypeMenuItem checkOutTypes:
                    if (checkOutTypes.CheckOutTypeModel.Type == CheckOutType.SelfService)
                        return Resource.Layout.generic_text_title_normal_text;
                    // The other check-out types take the base's check-out row, as the single
                    // select row is the radio group's, whose members they do not hold.
                    break;

                // The order of these checks decides the row. In a connections screen the base
                // always decides, even for a register screen. Next, a register-pay-method screen
                // gets its own row. Styled buttons go to the base. Any remaining button gets the
                // dark row when IsElevated is true and the light row otherwise.
                case ButtonItem buttonItem:
                    if (viewModel is IBaseConnectionsViewModel)
                        break;
                    if (viewModel is IRegisterPayMethodViewModel)
                        return Resource.Layout.listitem_register_pay_method;
                    if (itemDataModel is StyledButtonMenuItem)
                        break;
                    return buttonItem.IsElevated
                        ? Resource.Layout.generic_button_dark
                        : Resource.Layout.generic_button_light;

                case RadioButtonMenuItem _:
                    return Resource.Layout.list_item_single_select_checkable;

                case UserTrackerSwitch _:
                    return Resource.Layout.list_item_switch_common;

                case StyledSwitchMenuItem { HasHtmlContent: true }:
                    return Resource.Layout.list_item_switch_common;

                case StyledSwitchMenuItem _:
                    return Resource.Layout.ListItemSwitchNorravia;

                case TextInputItem _:
                    return Resource.Layout.list_item_list_text_input;

                case InfoItem _:
                    return Resource.Layout.list_item_list_info;

                case ListSelectionMenuItem _:
                    return Resource.Layout.list_item_list_selection;

                // When the drop-down view model shows a picker, the item breaks out so the base
                // picks the row. Otherwise it uses the single-select dialog row.
                case SingleDropDownSelectionModel _:
                    if (viewModel is IListSelectionDropDownViewModel
                        {
                            IsPickerView: true
                        })
                        break;
                    return Resource.Layout.single_select_dialog_item;

                case StationModel stationModel:
                    return Resource.Layout.station_dialog_item;
            }

            // This is reached only by items that matched no case or broke out of one. Tariff-class
            // and validity parameters get their own rows only inside a list-selection dialog.
            if (viewModel is IListSelectionDialogViewModel)
            {
                switch (itemDataModel)
                {
                    case TariffClassParameter _:
                        return Resource.Layout.parameter_item_tariff_class;
                    case ValidityParameter _:
                        return Resource.Layout.parameter_item_validity;
                }
            }

            return base.ProvideListItemLayout(viewModel, itemDataModel);
        }

        /// <summary>
        /// base.Initialize runs first and the common enquiry setup second, so their associations
        /// are already in place before the app-specific ones below are added.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            AppLog.Info("#-------------->>>>> NorraviaAppPresenterDroid - Initialize");
            CommonEnquiryDroidInitialization.InitializePresenter(this);
            // These colours apply to the shared activity settings, which gives a transparent
            // toolbar with the primary blue as foreground.
            ActivitySettings.ToolbarForegroundColorResourceId = Resource.Color.BlueNORRAVIAPrimary;
            ActivitySettings.ToolbarBackgroundColorResourceId = Resource.Color.Transparent;

            AddModelToGenericViewAssociation<ISingleTicketHistoryViewModel>(Resource.Layout.generic_base_webview);

            // Both PDF view-model interfaces, this one and IPdfViewModel below, are shown by the
            // same NorraviaPdfView.
            AddModelToViewAssociation<IContentCachePdfViewModel, NorraviaPdfView>();

            AddModelToViewAssociation<IListSelectionDialogViewModel, DefaultListSelectionDialogView>(Resource
                .Layout.default_list_dialog);


            AddModelToViewAssociation<IPdfViewModel, NorraviaPdfView>();

            AddModelToGenericViewAssociation<ICheckOutOverviewViewModel>(Resource.Layout.generic_info_scrollview);
            // Passing GenericAdjustResizeActivity hosts the generic review layout in that activity
            // type instead of the default host.
            AddModelToGenericViewAssociation<ICheckOutReviewViewModel>(Resource.Layout.generic_review,
                typeof(GenericAdjustResizeActivity));

            // The cart's layout adds its buy button, whose members the other screens on the
            // generic layout do not hold.
            AddModelToGenericViewAssociation<IShoppingCartViewModel>(Resource.Layout.view_shopping_cart);

            AddModelToViewAssociation<INorraviaLoginViewModel, NorraviaLoginView>();
            AddModelToViewAssociation<IMainViewModel, NorraviaMainView>();
            AddModelToViewAssociation<INorraviaPriceLevelViewModel, NorraviaPriceLevelView>();
            AddModelToViewAssociation<INorraviaRegistrationFollowUpViewModel, NorraviaRegistrationFollowUpView>();
            AddModelToViewAssociation<INorraviaRegistrationViewModel, NorraviaRegistrationView>();
            AddModelToViewAssociation<INorraviaTariffPointSelectionViewModel, NorraviaTariffPointSelectionView>();
            AddModelToViewAssociation<INorraviaTicketHistoryViewModel, NorraviaTicketHistoryView>();
            AddModelToViewAssociation<INorraviaWebViewWithRedirectModel, NorraviaWebWithRedirectView>();


            AddModelToViewAssociation<INorraviaForceAppUpdateViewModel, ForceAppUpdateView>(Resource.Layout.generic_text_title_normal_text);
            AddModelToGenericViewAssociation<INorraviaAboutViewModel>(Resource.Layout.generic_recycler_view);
            AddModelToGenericViewAssociation<INorraviaGuestCheckOutLoginViewModel>(Resource.Layout.generic_activity_event_message);
            AddModelToGenericViewAssociation<INorraviaGuestCheckOutOverviewFollowUpViewModel>(Resource.Layout.generic_activity_event_message);
            AddModelToGenericViewAssociation<INorraviaHelpViewModel>(Resource.Layout.generic_support_menu);
            AddModelToGenericViewAssociation<INorraviaImprintViewModel>(Resource.Layout.generic_activity_event_message);
            AddModelToGenericViewAssociation<INorraviaLoginRegistrationViewModel>(Resource.Layout.generic_activity_event_message);
            AddModelToGenericViewAssociation<INorraviaMyProfileViewModel>(Resource.Layout.generic_recycler_view_with_button, typeof(GenericAdjustResizeActivity)); //for use with EditText Input
            AddModelToGenericViewAssociation<INorraviaSettingsViewModel>(Resource.Layout.generic_activity_event_message);
            AddModelToGenericViewAssociation<INorraviaTrackingConsentViewModel>(Resource.Layout.generic_recycler_view_with_header);

            // The wallet is registered through a factory, so each request builds a new
            // NorraviaWalletView around the given wallet view model.
            AddModelToFragmentFactoryAssociation<INorraviaWalletViewModel, NorraviaWalletView>(walletVm => new NorraviaWalletView(walletVm));

            // These delegates point the base at the overrides above. Because they are assigned
            // last, every association registered earlier in this method is already in place before
            // any lookup runs through them.
            ListItemLayoutProvider = ProvideListItemLayout;
            LayoutProvider = ProvideLayout;
            ViewTypeLayoutProvider = ProvideViewTypeLayout;
        }
    }
}
