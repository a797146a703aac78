/*
 * Builds the checkout setup for this app and opens its checkout dialogs.
 * DordalioCheckOutHelperConfig keeps its injected services, and in its constructor it creates one
 * default checkout type and a list of available types. When the overview is opened,
 * DordalioCheckOutOverViewViewModel turns those types into menu items. It filters out types that
 * cannot be used, maps each remaining type to a coloured button item and drops the types that have
 * no item. The overview and review view models are resolved or created, then presented as dialogs
 * through the app presenter, and returned once that presentation has been awaited.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.MenuItems;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.ViewModel;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.VasWebApi.Contracts;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;

namespace Ralranor.App.Dordalio.Settings.CheckOut
{
    public class DordalioCheckOutHelperConfig : CheckOutHelperConfig
    {
        protected IAppContext App { get; }
        protected IPlatformService PlatformService { get; }
        protected IUserStorage UserStorage { get; }
        protected ISystemInfoHelper SystemInfoHelper { get; }
        protected ITicketingService TicketingService { get; }
        protected InputDataValidation Validation { get; }
        protected IVasWebApi WebApi { get; }

        public DordalioCheckOutHelperConfig(IAppContext app, 
            ISystemInfoHelper systemInfoHelper,
            IVasWebApi webApi,
            ITicketingService ticketingService,
            InputDataValidation validation,
            IPlatformService platformService,
            IUserStorage userStorage)
        {
            App = app;
            SystemInfoHelper = systemInfoHelper;
            WebApi = webApi;
            TicketingService = ticketingService;
            Validation = validation;
            PlatformService = platformService;
            UserStorage = userStorage;
            // The dependencies must be assigned before these two lines, because
            // GetAvailableCheckOutTypes reads App, WebApi, TicketingService and UserStorage.
            // Moving these lines above the assignments would pass nulls to the factory.
            DefaultCheckOut = DordalioDefaultSingleCheckOutTypeModel.Create(app);
            AvailableCheckOutTypes = GetAvailableCheckOutTypes();
        }

        public override List<SingleCheckOutTypeModel> AvailableCheckOutTypes { get; }
        public override SingleCheckOutTypeModel DefaultCheckOut { get; }

        public override Task<bool> LoginCheck()
        {
            // True only when the ticketing session has credentials whose email and password are
            // both non-whitespace. A null service, session or credentials object yields false. The
            // check runs synchronously and is wrapped in a completed task.
            return Task.FromResult(!(TicketingService?.Session?.Credentials == null ||
                                     string.IsNullOrWhiteSpace(TicketingService?.Session?.Credentials?.Email) ||
                                     string.IsNullOrWhiteSpace(TicketingService?.Session?.Credentials?.Password)));
        }

        public override async Task<ICheckOutOverviewViewModel> OpenCheckOutOverviewViewModel(CheckOutResultModel model)
        {
            // The overview is built from the default and available types fixed at construction, so
            // the incoming model does not affect which options are shown.
            var overViewVm = DordalioCheckOutOverViewViewModel.Create(App, SystemInfoHelper, DefaultCheckOut, AvailableCheckOutTypes);
            await App.Presenter.PresentDialogAsync(overViewVm, null);
            return overViewVm;
        }

        public override async Task<ICheckOutReviewViewModel> OpenCheckOutReviewViewModel(CheckOutResultModel model, CheckOutType type)
        {
            // The review view model receives the result model and the chosen type, along with the
            // platform service and input validation it needs.
            var reviewVm = DordalioCheckOutReviewViewModel.Create(App, PlatformService, Validation, model, type);
            await App.Presenter.PresentDialogAsync(reviewVm, null);
            return reviewVm;
        }

        private List<SingleCheckOutTypeModel> GetAvailableCheckOutTypes()
        {
            // The list holds exactly one entry, the anonymous Ralranor type built with the web
            // API, ticketing service and user storage.
            var checkOut = new List<SingleCheckOutTypeModel>();
            
            checkOut.Add(DordalioRalranorAnonymousSingleCheckOutTypeModel.Create(App, WebApi, TicketingService, UserStorage));
            return checkOut;
        }
    }


    public static class DordalioCheckOutOverViewViewModel
    {
        public static ICheckOutOverviewViewModel Create(
            IAppContext app,
            ISystemInfoHelper systemInfoHelper,
            SingleCheckOutTypeModel defaultCheckOutType,
            List<SingleCheckOutTypeModel> availableCheckOutTypes)
        {
            // Config and data source are built first, and the view model is resolved afterwards.
            // Setup must receive both before the view model is returned for presentation.
            var config = GetOverviewVmConfig(app);
            var dataSuoror = GetCheckOutOverviewViewModelDataSource(app, systemInfoHelper, defaultCheckOutType, availableCheckOutTypes);
            var viewmodel = app.Resolve<ICheckOutOverviewViewModel>();
            viewmodel.Setup(config, dataSuoror);
            return viewmodel;
        }

        private static CheckOutOverviewViewModelConfig GetOverviewVmConfig(IAppContext app)
        {
            return new CheckOutOverviewViewModelConfig
            {
                TitleText = app.GetResString(DordalioText.CHECKOUT_HEADER),
                Detailtext = app.GetResString(DordalioText.CHECKOUT_OVERVIEW_DESCRIPTION),
                CloseImage = CommonImageRessource.ICON_NAV_CLOSE,
            };
        }

        private static List<MenuItem> GetCheckOutOverviewViewModelDataSource(IAppContext app,
            ISystemInfoHelper systemInfoHelper,
            SingleCheckOutTypeModel defaultCheckOutModel,
            List<SingleCheckOutTypeModel> availableCheckOutTypes)
        {
            var dataSource = new List<MenuItem>();
            // The default type goes first so that its button heads the list.
            if (defaultCheckOutModel != null)
            {
                dataSource.Add(GetMenuItemForDataModel(app, defaultCheckOutModel));
            }

            if (availableCheckOutTypes != null)
            {
                availableCheckOutTypes.Where(singleCheckOutType =>
                {
                    // A type is kept only if it allows login or purchase. For both Apple Pay
                    // variants, Apple Pay support on the device then decides the outcome. For
                    // example, an ApplePay type with purchase available is dropped on a device
                    // without Apple Pay.
                    var result = singleCheckOutType.IsLoginAvailable || singleCheckOutType.IsPurchaseAvailable;
                    if (result)
                    {
                        if (singleCheckOutType.Type == CheckOutType.ApplePay)
                            result = systemInfoHelper.IsApplePayAvailable();
                        if (singleCheckOutType.Type == CheckOutType.GuestWithApplePay)
                            result = systemInfoHelper.IsApplePayAvailable();
                    }

                    return result;
                }).ToList().ForEach(type =>
                {
                    dataSource.Add(GetMenuItemForDataModel(app, type));
                });

                // GetMenuItemForDataModel returns null for types that have no button, such as
                // TicketingOnly or Vas, so these placeholders are stripped here. For example,
                // available types [Anonymous, Vas] produce two items before this line and one
                // after.
                dataSource.RemoveAll(type => type == null);
            }

            return dataSource;
        }

        private static SingleCheckOutTypeMenuItem GetMenuItemForDataModel(IAppContext app, SingleCheckOutTypeModel model)
        {
            // Only Anonymous and Account produce a button. Anonymous uses the default checkout
            // colours and Account uses the second set, and both have no thumbnail.
            switch (model.Type)
            {
                case CheckOutType.Anonymous:
                {
                    return new SingleCheckOutTypeMenuItem(app.Resolve<ICoreApp>(), model, new ButtonColorsModel(new ButtonColors(CommonColor.CheckoutDefaultButtonBackground,CommonColor.CheckoutDefaultButtonTitle,CommonColor.CheckoutDefaultButtonBackground), null)){Thumbnail = null};
                }
                case CheckOutType.Account:
                {
                    return new SingleCheckOutTypeMenuItem(app.Resolve<ICoreApp>(), model, new ButtonColorsModel(new ButtonColors(CommonColor.CheckoutSecondDefaultButtonBackground,CommonColor.CheckoutSecondDefaultButtonTitle,CommonColor.CheckoutSecondDefaultButtonBackground), null)){Thumbnail = null};
                }
                // These types are known but deliberately shown without a menu item, so they return
                // null for the caller to remove.
                case CheckOutType.TicketingOnly:
                case CheckOutType.Vas:
                case CheckOutType.ApplePay:
                case CheckOutType.GuestWithApplePay:
                    return null;
                
                    
                default:
                {
                    // Any CheckOutType value not listed above throws, so adding a new enum member
                    // requires a case here before it can appear in the overview.
                    throw new System.ArgumentOutOfRangeException(nameof(model.Type));
                }
            }
        }
    }
}
