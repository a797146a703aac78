/*
 * Sets up the Android app by overriding hooks of CommonAppDroid to supply a theme, a configuration
 * object, a presenter, type converters and the app's dependency injection registrations.
 * OnInitialize registers tracking, notification, location, shortcut, payment and enquiry
 * subscription services, several of them as factories that run only when the service is first
 * resolved. The Google Pay merchant IDs are resolved later still, through delegates that read the
 * web API environment each time payment calls them. OnStart awaits the base start and then builds
 * three Android notification channels from resource texts and registers each one.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Norravia.Droid.Utilities;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Common.Droid.AppVersion;
using Ralranor.App.Common.Droid.Utilities;
using Ralranor.App.Common.Enquiry.Droid.Services.Subscriptions;
using Ralranor.App.Common.Enquiry.Droid.Settings;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Firebase.Droid;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Payment.Braintree.Droid;
using Ralranor.App.Module.Payment.GooglePay;
using Ralranor.App.Module.Payment.GooglePayApp;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Services.AppShortcuts;
using Ralranor.App.Core.Droid.Services.Location;
using Ralranor.App.Core.Droid.Services.Notification;
using Ralranor.App.Module.ExternalWallet.Droid;

namespace Ralranor.App.Norravia.Droid.AppVersion
{
    /// <summary>
    /// Android setup for the Norravia app: registers its services and creates the notification
    /// channels on start.
    /// </summary>
    public class NorraviaAppDroid : CommonAppDroid
    {
        /// <summary>
        /// Passes all arguments to CommonAppDroid and adds no state of its own.
        /// </summary>
        public NorraviaAppDroid(Activity startContext, IAppLifecycleService lifeCycleService,
            IViewLifecycleService viewLifecycleService) : base(startContext, lifeCycleService, viewLifecycleService)
        {
        }

        public override int ThemeResourceId => Resource.Style.NorraviaAppTheme;

        public override async Task OnStart()
        {
            // Channels are created only after the base start has finished.
            await base.OnStart();

            // CoreApp is passed on so that each channel item can convert the shared LED colour
            // resource into a colour value.
            InitNotificationChannels(CoreApp);
        }

        protected override IConfiguration CreateConfiguration()
        {
            // Each call creates a new NorraviaConfiguration, and no instance is cached here.
            return new NorraviaConfiguration();
        }

        protected override void AddPresenter(IServiceCollection services)
        {
            // The base registrations run first. When a service type is registered more than once,
            // Microsoft's container returns the last registration for a single GetService call, so
            // this presenter wins over any earlier IAndroidPresenter.
            base.AddPresenter(services);
            services.AddSingleton<IAndroidPresenter, NorraviaAppPresenterDroid>();
        }

        protected override ITypeConverter CreateTypeConverter()
        {
            // Starts from the converter set the base builds and only adds to it.
            var typeConverter = base.CreateTypeConverter();
            typeConverter.AddPlatformTypeConverters(new BarcodeTypeConverter());
            // The interface converters are built from the app's generated Drawable, Color and
            // Style resource classes, so converted resource names resolve against this app's
            // resources.
            typeConverter.AddPlatformTypeInterfaceConverters(
                RessourcesTypeConverter.ProvidePlatformInterfaceConverters<Resource.Drawable, Resource.Color,
                    Resource.Style>(CoreApp));
            return typeConverter;
        }

        protected override void OnInitialize(ICoreApp coreApp, IServiceCollection services, IAppLog appLog)
        {
            // Base initialization runs before the app registrations below.
            base.OnInitialize(coreApp, services, appLog);

            // The tracker is built the first time it is requested. When the feature flag is off,
            // tracking stays disabled whatever the database holds.
            services.AddSingleton<IUserTracker>(serviceProvider =>
                {
                    // GetService returns null for a type that is not registered, so the database
                    // helper and the feature flags must both be registered before the tracker is
                    // first resolved.
                    var db = serviceProvider.GetService<UserTrackerDataBaseHelper>();
                    var featureFlags = serviceProvider.GetService<IFeatureFlags>();
                    // Reads the stored consent synchronously inside the factory, because service
                    // factories cannot await.
                    var isEnabledSync = db.IsUserTrackerEnabledSync();
                    var ut = new FirebaseUserTrackerDroid(Context);
                    // Tracking is on only when both the flag and the stored consent are true. For
                    // example, flag true with consent false gives disabled, and flag false with
                    // consent true also gives disabled.
                    if (featureFlags.HasUserTracker)
                        ut.SetIsEnabled(isEnabledSync);
                    else
                        ut.SetIsEnabled(false);
                    return ut;
                }
            );
            
            // Stores NotificationActivity's full type name and assembly name as strings, not as a
            // Type.
            services.AddSingleton(new AndroidNotificationServiceConfig
            {
                FullActivityExtraName = typeof(NotificationActivity).FullName,
                ActivityAssemblyExtraName = typeof(NotificationActivity).Assembly.FullName,
                LoggingTag = "BVGTICKETS"
            });
            
            services.AddSingleton(new LocationProviderConfig
            {
              CancelTimerLocationUpdate = 6500  ,
              DesiredAccuracyInMeters = 350
            });
            
            // App shortcuts launch MainActivity.
            services.AddSingleton(new AppShortCutsConfig
            {
                ShortcutActivity = typeof(MainActivity)
            });
            
            // Registered by implementation type, so the container constructs the provider and
            // fills its constructor dependencies on first resolve.
            services.AddSingleton<IBraintreePaymentProvider, AndroidBraintreePaymentProvider>();

            // The merchant IDs are delegates, so they are worked out when payment asks for them,
            // from the web API environment at that time.
            services.AddSingleton<GooglePayConfig>(serviceProvider => new GooglePayConfig
            {
                UnknownError = Text.LOGPAY_UNKNOWN_ERROR,
                TimeOutError = Text.TIMEOUT,
                ConnectionLossError = Text.CONNECTION_LOSS,
                MerchantName = ResourcesCacheService.GetResString(NorraviaText.GOOGLE_PAY_MERCHANT_NAME),
                GuestCheckOutRequestAddress = true,
                GetMerchantId = () => GetMerchantId(serviceProvider),
                GetPayPalMerchantId = () => GetPayPalMerchantId(serviceProvider)
            });

            services.AddSingleton<IExternalGoogleWalletExporter, AndroidExternalWalletExporter>();
            // This registration and the exporter above are type mappings, so the container
            // constructs them when they are first resolved, like the Braintree provider.
            services.AddSingleton<IGooglePayPaymentProvider, GooglePayPaymentProviderApp>();

            // A connection subscription's notification looks like a ticket reminder and opens the
            // app; its texts come from the loaded resources.
            CommonEnquiryDroidInitialization.Initialize(services, serviceProvider => new AndroidSubscriptionNotificationResources
            {
                Title = ResourcesCacheService.GetResString(Text.SUBSCRIPTION_NOTIFICATION_TITLE),
                MessageFormat = ResourcesCacheService.GetResString(Text.SUBSCRIPTION_NOTIFICATION_MESSAGE),
                ChannelTitle = ResourcesCacheService.GetResString(Text.SUBSCRIPTION_CHANNEL_TITLE),
                ChannelMessage = ResourcesCacheService.GetResString(Text.SUBSCRIPTION_CHANNEL_MESSAGE),
                IconResourceName = "norravia_notification_icon",
                LargeIconResourceName = "ic_norravia_tickets_round",
                ShowBanner = true,
                VibrationEnabled = true,
                PlaySound = true,
                UseLedColor = true,
                LedColor = CommonColor.NotificationLEDColor,
                ActivityType = typeof(MainActivity),
                LoggingTag = "BVGTICKETS"
            });

            // Runs last, after every platform registration above, and also receives Client.
            NorraviaCommonInitialization.Initialize(coreApp, services, Client);
        }

        /// <summary>
        /// Resolves the web API on each call and converts its target system into a
        /// BackgroundSystemType. Vdv and MelravexBawu share one ID, and Vag and Vastag share the
        /// other. For example, a Vastag environment returns the same ID as Vag.
        /// </summary>
        private string GetMerchantId(IServiceProvider serviceProvider)
        {
            // The web API is fetched at call time rather than captured, so a change of environment
            // after startup is reflected in the next lookup.
            var webApi = serviceProvider.GetService<IVasWebApi>();
            // Maps the web API target system to a merchant ID. Any system not listed throws, so a
            // new target system must be added here before Google Pay can work for it.
            switch (WebApiModelsToTicketingServiceModelsConverter.ConvertTargetSystem(webApi.Environment.TargetSystem))
            {
                case BackgroundSystemType.Vdv:
                case BackgroundSystemType.MelravexBawu:
                    return "YOUR_MERCHANT_ID_1";

                case BackgroundSystemType.Vag:
                case BackgroundSystemType.Vastag:
                    return "YOUR_MERCHANT_ID_2";

                default:
                    // The exception passes through the GetMerchantId delegate to whichever payment
                    // code invokes it.
                    throw new ArgumentOutOfRangeException("targetSystem", "targetSytem not found");
            }
        }

        private string GetPayPalMerchantId(IServiceProvider serviceProvider)
        {
            var webApi = serviceProvider.GetService<IVasWebApi>();
            var targetSystem = webApi.Environment.TargetSystem;
            return "";
        }

        /// <summary>
        /// Channels are created in the order of the array, one call per item.
        /// </summary>
        private void InitNotificationChannels(ICoreApp coreApp)
        {
            // Titles and messages are read from resources at this point, so they use the texts
            // loaded when OnStart runs.
            var items = InitNotificationItemsForChannels(coreApp);
            // Each item creates one Android channel, keyed by its ChannelId.
            foreach (var item in items)
            {
                NotificationHelper.CreateNotificationChannel(item);
            }
        }

        /// <summary>
        /// All three channels share the same vibration, sound and LED settings; only the ID and
        /// texts differ. A channel's ChannelId must stay the same, because notifications are filed
        /// under that ID.
        /// </summary>
        private AndroidNotificationItem[] InitNotificationItemsForChannels(ICoreApp coreApp)
        {
            // The LED colour is converted from the common resource through coreApp, and the
            // channel uses StartContext, the activity given to the constructor.
            var channelItemLongTerm = new AndroidNotificationItem
            {
                ChannelId = "LongTermTicketsNotifications",
                ChannelTitle = GetResString(NorraviaText.LBL_GRP_LONGTERM_TICKETS),
                ChannelMessage = GetResString(NorraviaText.NOTIFICATION_LONGTERM_TICKETS_MESSAGE),
                VibrationEnabled = true,
                PlaySound = true,
                UseLedColor = true,
                LedColor = coreApp.ConvertColorRes(CommonColor.NotificationLEDColor),
                Context = StartContext
            };

            // Built like the long-term channel, with employee ticket texts.
            var channelItemEmployeeTickets = new AndroidNotificationItem
            {
                ChannelId = "EmployeeTicketsNotifications",
                ChannelTitle = GetResString(NorraviaText.NOTIFICATION_EMPLOYEE_TICKETS_CHANNEL_TITLE),
                ChannelMessage = GetResString(NorraviaText.NOTIFICATION_EMPLOYEE_TICKETS_CHANNEL_MESSAGE),
                VibrationEnabled = true,
                PlaySound = true,
                UseLedColor = true,
                LedColor = coreApp.ConvertColorRes(CommonColor.NotificationLEDColor),
                Context = StartContext
            };

            // Built like the other two channels, with flex ticket texts.
            var channelItemFlexTickets = new AndroidNotificationItem
            {
                ChannelId = "FlexTicketsNotifications",
                ChannelTitle = GetResString(NorraviaText.NOTIFICATION_FLEX_TICKETS_CHANNEL_TITLE),
                ChannelMessage = GetResString(NorraviaText.NOTIFICATION_FLEX_TICKETS_CHANNEL_MESSAGE),
                VibrationEnabled = true,
                PlaySound = true,
                UseLedColor = true,
                LedColor = coreApp.ConvertColorRes(CommonColor.NotificationLEDColor),
                Context = StartContext
            };

            // The order is fixed: long-term, employee, then flex tickets.
            return new[]
            {
                channelItemLongTerm,
                channelItemEmployeeTickets,
                channelItemFlexTickets
            };
        }
    }
}
