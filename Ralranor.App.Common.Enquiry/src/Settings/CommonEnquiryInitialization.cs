/*
 * Registers the enquiry feature's types in the given IServiceCollection. API clients, converter
 * and helper services, and the history, favourite and search-settings services go in as
 * singletons, then SetupViewModels adds the view models as transients. Initialize has to run on
 * the collection before the service provider is built, because registrations added afterwards are
 * not part of that provider. Each singleton here is created once per provider and shared by all
 * consumers, so any state it keeps is seen app-wide. Each request for a view model yields a new
 * instance. If the host registers one of these interfaces again later, a single-service lookup
 * returns that later registration.
 */
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Common.Enquiry.Api;
using Ralranor.App.Common.Enquiry.Api.Common;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.FavouriteService;
using Ralranor.App.Common.Enquiry.Contracts.HistoryService;
using Ralranor.App.Common.Enquiry.Services;
using Ralranor.App.Common.Enquiry.TravelEnquiryHelper;
using Ralranor.App.Common.Enquiry.Utilities;
using Ralranor.App.Common.Enquiry.ViewModels;

namespace Ralranor.App.Common.Enquiry.Settings
{
    /// <summary>
    /// Setup of enquiry usecase (Responsible for setting all enquiry related key-value pairs in <see cref="IServiceCollection"/>)
    /// </summary>
    public class CommonEnquiryInitialization
    {
        /// <summary>
        /// Initialize <see cref="IServiceCollection"/> for enquiry purpose
        /// </summary>
        /// <param name="services">Given service collection, were enquiry related key-value pairs should be added</param>
        public static void Initialize(IServiceCollection services)
        {
            #region Api
            //API's layer setting
            services.AddSingleton<ITravelEnquiryLocationApi, CommonTravelEnquiryLocationApi>();
            services.AddSingleton<ITravelEnquiryConnectionsApi, CommonTravelEnquiryConnectionsApi>();
            services.AddSingleton<ITravelEnquiryStationMonitorApi, CommonTravelEnquiryStationMonitorApi>();
            #endregion

            #region Helper
            //Service layer setting
            services.AddSingleton<ITravelEnquiryInformationHelper, CommonTravelEnquiryInformationHelper>();
            services.AddSingleton<ITravelEnquiryConverter, CommonTravelEnquiryConverter>();
            services.AddSingleton<ITravelEnquiryNamingHelper, CommonTravelEnquiryNamingHelper>();

            // Constructor dependencies are resolved when an instance is first requested, not when
            // it is registered, so the order of these lines does not decide which helpers
            // TravelEnquiryApi can receive.
            services.AddSingleton<ITravelEnquiryApi, TravelEnquiryApi>();

            services.AddSingleton<ITravelEnquiryHelper, CommonTravelEnquiryHelper>();
            #endregion


            #region History and Favour
            //HISTORY
            services.AddSingleton<ITravelEnquirySearchHistoryService, TravelEnquirySearchHistoryService>();
            // History services are singletons, so one instance serves every screen for the
            // provider's lifetime. Connection search history and station monitor search history
            // are separate registrations under different interfaces.
            services.AddSingleton<IStationMonitorSearchHistoryService, StationMonitorSearchHistoryService>();

            services.AddSingleton<ITravelEnquiryConnectionHistoryService, TravelEnquiryConnectionHistoryService>();
            services.AddSingleton<IStationMonitorStationHistoryService, StationMonitorStationHistoryService>();

            //FAVOURITE
            services.AddSingleton<IFavouriteConnectionsService, FavouriteConnectionsService>();
            services.AddSingleton<IFavouriteStationMonitorService, FavouriteStationMonitorService>();

            //SEARCH SETTINGS
            services.AddSingleton<IRequestParamsStorage, RequestParamsStorage>();
            #endregion

            #region View-Models
            // Transient view models can take the singletons above as dependencies. A singleton
            // that received one of these view models would hold that single instance for its whole
            // lifetime.
            SetupViewModels(services);
            #endregion
        }


        private static void SetupViewModels(IServiceCollection services)
        {
            //Transient ensures a new instance is given
            services.AddTransient<IAddOrEditSubscriptionViewModel, AddOrEditSubscriptionViewModel>();
            services.AddTransient<IBaseConnectionDetailViewModel, BaseConnectionDetailViewModel>();
            services.AddTransient<IDefaultProductGroupsViewModel, DefaultProductGroupsViewModel>();
            services.AddTransient<IBaseRequestParamSelectionViewModel, BaseRequestParamSelectionViewModel>();
            services.AddTransient<IBaseConnectionsViewModel, BaseConnectionsViewModel>();
            services.AddTransient<IBaseEnquiryTravelInformationsViewModel, BaseEnquiryTravelInformationsViewModel>();
            services.AddTransient<IBaseMultipleChoiceRequestParamSelectionViewModel, BaseMultipleChoiceRequestParamSelectionViewModel>();
            services.AddTransient<IBaseSingleRequestParamSelectionViewModel, BaseSingleRequestParamSelectionViewModel>();
            services.AddTransient<IBaseStationMonitorDetailViewModel, BaseStationMonitorDetailViewModel>();
            services.AddTransient<IBaseStationMonitorViewModel, BaseStationMonitorViewModel>();

            // Each line pairs an interface with the class the container builds for it, so swapping
            // a view model's implementation only needs the second type argument changed here.
            services.AddTransient<IEnquiryMapSearchViewModel, BaseEnquiryMapSearchViewModel>();
            services.AddTransient<IDefaultEnquirySearchViewModel, DefaultEnquirySearchViewModel>();
            services.AddTransient<IDefaultConnectionDetailViewModel, DefaultConnectionDetailViewModel>();
            services.AddTransient<IDefaultEnquiryViewModel, DefaultEnquiryViewModel>();
            services.AddTransient<IEnquiryDateAndTimePickerViewModel, EnquiryDateAndTimePickerViewModel>();
            
            services.AddTransient<ISubscriptionDisplayViewModel, SubscriptionDisplayViewModel>();
            services.AddTransient<IBaseEnquiryTicketShopViewModel, BaseEnquiryTicketShopViewModel>();
        }
    }
}
