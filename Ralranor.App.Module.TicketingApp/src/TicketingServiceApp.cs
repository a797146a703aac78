/*
 * Adapts the shared ticketing service for the app by keeping one current session in step across
 * the key-value database, the VAS web API session and optional user tracking. Every assignment to
 * Session goes through the protected setter, which fires SessionStateChanged, copies the session,
 * pushes it to the web API, persists it under SessionDbKey and reports the login state. Account
 * operations (login, logout, address create and edit, user data, password) call the base service
 * first and then rebuild Session from the result. Changes made on the web API side flow back
 * through VasWebApiSessionChanged. The class also throttles customer-data refreshes, builds online
 * ticket requests from stored user data, sends product searches straight to the web API when a
 * user is present, and refreshes the pay-method and tariff-point caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.GenericPaymentProvider;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.TicketingApp.Database.KeyValueEntries;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.TariffPoints;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;
using Session = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Session;
using TicketControlModel = Ralranor.App.Module.VasWebApi.Models.Shop.TicketControlModel;
using TravellerDataModel = Ralranor.App.Module.VasWebApi.Models.Shop.TravellerDataModel;
using User = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.User;
using IAddress = Ralranor.App.Module.Ticketing.Contracts.User.IAddress;
using AddressType = Ralranor.App.Module.Ticketing.Contracts.User.AddressType;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;

namespace Ralranor.App.Module.TicketingApp
{
    public class TicketingServiceApp : Ticketing.TicketingService.TicketingService, ITicketingServiceApp
    {
        /// <summary>
        /// Key of the persisted session entry. The Session setter rewrites it on every assignment,
        /// including when the session is cleared.
        /// </summary>
        public const string SessionDbKey = "TicketingServiceSession";

        /// <summary>
        /// Holds the time of the last customer-data update. UpdateUserDataInternal reads it and
        /// HandleUpdateUserDataInternalSuccess writes it.
        /// </summary>
        private const string PrefCustomerDataLastTimeKey = "CustomerDataLastTime";
        /// <summary>
        /// Throttle window in seconds. For example, a last update 45 s ago gives 45 &lt; 60, so the
        /// cached user is returned unless the update is forced.
        /// </summary>
        private const int SecForCustomerDataReq = 60;

        /// <summary>
        /// The tracker, user storage and event service default to null in the constructor, so every
        /// use of them below checks for null first.
        /// </summary>
        private readonly IUserTracker _userTracker;
        private readonly IWebViewTask _webViewTask;
        private readonly IUserStorage _userStorage;
        private readonly ISessionLoader _sessionLoader;
        private readonly IEventService _eventService;

        /// <summary>
        /// Hands the shared dependencies to the base service, then subscribes to web API session
        /// changes and restores any stored session.
        /// </summary>
        public TicketingServiceApp(
            IWebViewTask WebViewTask,
            ISessionLoader SessionLoader,
            IAppLog AppLogger, 
            IVasWebApi WebApi, 
            IKeyValueDatabase KeyValueDatabase,
            ITariffPointsStrategy TariffPointStrategy,
            ILoginStrategy LoginStrategy,
            ILogoutStrategy LogoutStrategy,
            ICustomerDataStrategy CustomerDataStrategy,
            IPayMethodsStrategy PayMethodsStrategy,
            Ticketing.ProductService.IProductService ProductService,
            ITimeService TimeService,
            IConnectivityChecker ConnectivityChecker,
            TicketingServiceConfig TicketingServiceConfig,
            IOrderStrategy OrderStrategy,
            IEventService eventService = null,
            IUserStorage UserStorage = null,
            IUserTracker UserTracker = null,
            AddressCharacterLimitConfig AddressCharacterLimitConfig = null,
            IGenericPaymentProvider GenericPaymenProvider = null,
            PayMethodsCacheStrategy PayMethodsCacheStrategy = null,
            ContentCacheStrategy ContentCacheStrategy = null, 
            TariffPointsCacheStrategy TariffPointsCacheStrategy = null)
            : base(AppLogger, 
                    WebApi, 
                    KeyValueDatabase, 
                    TariffPointStrategy, 
                    LoginStrategy, 
                    LogoutStrategy, 
                    CustomerDataStrategy, 
                    PayMethodsStrategy, 
                    ProductService, 
                    TimeService, 
                    ConnectivityChecker, 
                    TicketingServiceConfig, 
                    OrderStrategy,
                    AddressCharacterLimitConfig,
                    GenericPaymenProvider,
                    PayMethodsCacheStrategy, 
                    ContentCacheStrategy, 
                    TariffPointsCacheStrategy)
        {
            _userTracker = UserTracker;
            _webViewTask = WebViewTask;
            _userStorage = UserStorage;
            _sessionLoader = SessionLoader;
            _eventService = eventService;

            // Subscribing here lets session changes made inside the web API be copied back into
            // Session for as long as this instance exists.
            VasWebApi.SessionChanged += VasWebApiSessionChanged;

            ISession session = null;
            if (_sessionLoader != null)
            {
                // Without a loader, or when the loader returns null, no session is restored and
                // Session stays null.
                session = _sessionLoader.LoadSession();
            }
            if (session != null)
            {
                // Applied before Session is assigned, because the setter reads the
                // BackgroundSystemType property when it builds the copy it stores.
                SetBackgroundSystem(session.BackgroundSystemType);

                // Assigning through the setter re-persists the restored session, pushes it to the
                // web API and tracks it. SessionStateChanged fires only if a handler is already
                // set.
                Session = session;
            }
        }

        /// <summary>
        /// Lets the base apply the system first, then reports the matching BackendSystem value to
        /// the optional event service, one case per system type.
        /// </summary>
        protected override void SetBackgroundSystem(Ticketing.Contracts.Status.BackgroundSystemType bgsType)
        {
            base.SetBackgroundSystem(bgsType);

            switch (bgsType)
            {
                case Ticketing.Contracts.Status.BackgroundSystemType.MockedData:
                    _eventService?.BackendSystemChanged(BackendSystem.MockedData);
                    break;
                case Ticketing.Contracts.Status.BackgroundSystemType.LiveIntern:
                    _eventService?.BackendSystemChanged(BackendSystem.LiveIntern);
                    break;
                case Ticketing.Contracts.Status.BackgroundSystemType.LiveExtern:
                    _eventService?.BackendSystemChanged(BackendSystem.LiveExtern);
                    break;
                case Ticketing.Contracts.Status.BackgroundSystemType.LiveNew:
                    _eventService?.BackendSystemChanged(BackendSystem.LiveNew);
                    break;
                default:
                    // Reached only for values outside the four cases, and only after the base call
                    // has already run for that value.
                    throw new ArgumentOutOfRangeException("BackgroundSystemType nicht unterstützt");
            }
        }

        /// <summary>
        /// Called on every Session assignment, including a null one.
        /// </summary>
        public Action SessionStateChanged { get; set; }
        private ISession _session;
        /// <summary>
        /// Callers can only read the session. Every write in this class goes through the setter, so
        /// storage, web API and tracking stay in step.
        /// </summary>
        public virtual ISession Session
        {
            get
            {
                return _session;
            }
            protected set
            {
                _session = value;

                // Invoked before the copy, web API sync and persistence below, so handlers see the
                // new Session value while the database still holds the previous entry.
                SessionStateChanged?.Invoke();

                Session session = null;
                if (_session != null)
                {
                    // The copy takes BackgroundSystemType from the service's current property, not
                    // from the incoming session. IsAppClipUser falls back to false.
                    session = new Session
                    {
                        User = _session.User,
                        Credentials = _session.Credentials,
                        IsPseudonymous = _session.IsPseudonymous,
                        IsExpressCheckOutUser = _session.IsExpressCheckOutUser,
                        IsAppClipUser = _session?.IsAppClipUser ?? false,
                        BackgroundSystemType = BackgroundSystemType,
                        Token = _session.Token,
                        TokenExpirationDate = _session.TokenExpirationDate,
                    };
                    // Only a non-null session is pushed to the web API. Clearing Session leaves
                    // the web API session fields as they were.
                    SetSessionWebApi(session);
                    var email = session.Credentials?.Email;
                    // Only a regular account's email is remembered. A pseudonymous,
                    // express-checkout or app-clip session with an email leaves the last stored
                    // user name untouched.
                    if (email != null && !session.IsAppClipUser && !session.IsExpressCheckOutUser && !session.IsPseudonymous)
                    {
                        var key = "UserNameLastLogin";
                        _keyValueDatabase.SetValue(key, new SettingDbEntry { Value = email });
                    }
                }
                // Runs for a null session too, so clearing Session overwrites the stored entry
                // with whatever FromSession produces for null.
                _keyValueDatabase.SetValue(SessionDbKey, SessionDatabaseEntry.FromSession(session));

                // Tracks the copy. For a null session the tracker records a logged-out state.
                TrackUserData(session);
            }
        }

        /// <summary>
        /// Forwards the URL to the web view task's action when one is set, and otherwise does
        /// nothing.
        /// </summary>
        public void UrlSchemeHit(string url)
        {
            _webViewTask.UrlSchemeHitAction?.Invoke(url);
        }

        /// <summary>
        /// A successful login's session is taken over, stored and synced to the web API, with or
        /// without a user storage.
        /// </summary>
        public override async Task<IResult<ISession, LoginError>> Login(ICredentials credentials, bool isAppClipUpgrade = false)
        {
            var loginResult = await base.Login(credentials, isAppClipUpgrade);
            if (loginResult.Content != null)
            {
                Session = loginResult.Content;
                // A non-pseudonymous login clears any stored pseudonymous user by saving null.
                // This runs only when user storage is available.
                if (!loginResult.Content.IsPseudonymous && _userStorage != null)
                {
                    await _userStorage.SavePseudonymousUser(null);
                }
            }

            return loginResult;
        }

        /// <summary>
        /// Logs out in the base first, then clears Session, which persists the empty state and
        /// tracks the logout, and finally clears the stored pseudonymous user.
        /// </summary>
        public override async Task Logout(IAuthentication auth = null)
        {
            await base.Logout();
            Session = null;
            if (_userStorage != null)
            {
                await _userStorage.SavePseudonymousUser(null);
            }
        }

        /// <summary>
        /// Acts only when both the web API session and the local Session exist and differ by
        /// SessionEquals, so a matching web API session does not reassign Session.
        /// </summary>
        private void VasWebApiSessionChanged()
        {
            var vasWebApiSession = VasWebApi.Session;
            if (vasWebApiSession != null)
            {
                var session = Session;
                if (session != null && !SessionEquals(session, vasWebApiSession))
                {
                    // The app-clip flag is copied from the current session onto the converted one.
                    // If the converter returns null, Session is cleared, with the same persistence
                    // and tracking as a logout.
                    var converted = WebApiModelsToTicketingServiceModelsConverter.ConvertSession(vasWebApiSession);
                    if (converted != null)
                    {
                        converted.IsAppClipUser = session.IsAppClipUser;
                    }

                    Session = converted;
                }
            }
        }

        /// <summary>
        /// Compares credentials, the pseudonymous flag, the token and the customer's name and
        /// number. Other fields, such as addresses, do not count. Credentials, User, LoginData and
        /// Customer must be non-null on the two sessions.
        /// </summary>
        private bool SessionEquals(ISession session, Ralranor.App.Module.VasWebApi.Contracts.IVasWebApiSession vasWebApiSession)
        {
            if (
                session.Credentials.Email == vasWebApiSession.Credentials.Email &&
                session.Credentials.Password == vasWebApiSession.Credentials.Password &&
                session.IsPseudonymous == vasWebApiSession.LoginData.IsPseudonymous &&
                session.Token == vasWebApiSession.LoginData.Token &&
                session.User.FirstName == vasWebApiSession.LoginData.Customer.Firstname &&
                session.User.LastName == vasWebApiSession.LoginData.Customer.Lastname &&
                session.User.CustomerNumber == vasWebApiSession.LoginData.Customer.CustomerNumber
            )
            {
                return true;
            }

            return false;
        }

        private void SetSessionWebApi(ISession session)
        {
            // Copies the converted fields into the existing VasWebApi.Session object instead of
            // replacing it. A null conversion changes nothing.
            var vasWebApiSession = TicketingServiceModelsToWebApiModelsConverter.ConvertTicketingServiceSession(session);

            if(vasWebApiSession != null)
            {
                VasWebApi.Session.Credentials = vasWebApiSession.Credentials;
                VasWebApi.Session.LoginData = vasWebApiSession.LoginData;
                VasWebApi.Session.TargetSystem = vasWebApiSession.TargetSystem;
            }
        }

        /// <summary>
        /// Does nothing without a tracker. Session credentials report the email and a logged-in
        /// state, and any other session reports logged out.
        /// </summary>
        void TrackUserData(Session session)
        {
            if(_userTracker != null)
            {
                if(session?.Credentials != null)
                {
                    _userTracker?.TrackUserData(new TrackingUserData{ Email = session.Credentials.Email });
                    _userTracker?.TrackActivatedServices(new TrackingActivatedServices
                    {
                        IsUserLoggedin = true
                    });
                }
                else
                {
                    _userTracker?.TrackActivatedServices(new TrackingActivatedServices
                    {
                        IsUserLoggedin = false
                    });
                }
            }
        }

        /// <summary>
        /// A session user may hold only one residential address, so a second one is rejected as
        /// Duplicate before the base is called. With no session the check passes.
        /// </summary>
        public override async Task<IResult<IAddress, CreateAddressError>> CreateAddress(IAddress address, IAuthentication auth = null)
        {
            if (address.AddressType == AddressType.Residential && Session?.User.Addresses.FirstOrDefault(a => a.AddressType == AddressType.Residential) != null)
            {
                return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(CreateAddressError.Duplicate, CommonError.NoError);
            }
            var result = await base.CreateAddress(address, auth);
            if (result.Success)
            {
                var newAddress = result.Content;
                // Only calls without explicit auth update the cached session user. With auth, the
                // address is created remotely and Session stays unchanged.
                if (newAddress != null && auth == null)
                {
                    var currentAddresses = Session.User.Addresses.ToList();
                    currentAddresses.Add(newAddress);
                    Session = SessionBySession(Session, currentAddresses);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a new Session from the given one with the supplied address list. The list is
        /// wrapped read-only, not copied, so the caller must not change it afterwards.
        /// </summary>
        private static Session SessionBySession(ISession session, List<IAddress> currentAddresses)
        {
            return new Session
            {
                BackgroundSystemType = session.BackgroundSystemType,
                Token = session.Token,
                Credentials = session.Credentials,
                User = new User
                {
                    FirstName = session.User.FirstName,
                    LastName = session.User.LastName,
                    BirthDate = session.User.BirthDate,
                    SocialPassNumber = session.User.SocialPassNumber,
                    ApprenticeCardNumber = session.User.ApprenticeCardNumber,
                    CustomerNumber = session.User.CustomerNumber,
                    Addition = session.User.Addition,
                    PhoneNumber = session.User.PhoneNumber,
                    Addresses = new System.Collections.ObjectModel.ReadOnlyCollection<IAddress>(currentAddresses),
                    DataProtectionRulesAcceptanceDate = session.User.DataProtectionRulesAcceptanceDate,
                    DataProtectionRulesAccepted = session.User.DataProtectionRulesAccepted,
                    GeneralTermsAndConditionsAcceptanceDate = session.User.GeneralTermsAndConditionsAcceptanceDate,
                    GeneralTermsAndConditionsAccepted = session.User.GeneralTermsAndConditionsAccepted,
                    MarketingByMailAcceptanceDate = session.User.MarketingByMailAcceptanceDate,
                    MarketingByMailAccepted = session.User.MarketingByMailAccepted
                },
                IsPseudonymous = session.IsPseudonymous,
                IsExpressCheckOutUser = session.IsExpressCheckOutUser

            };
        }

        /// <summary>
        /// Without auth, the address must already exist in the session by Id, otherwise NotFound is
        /// returned without calling the base.
        /// </summary>
        public override async Task<IResult<IAddress, EditAddressError>> EditAddress(IAddress address, IAuthentication auth = null)
        {
            if (auth == null && Session?.User.Addresses.FirstOrDefault(a => a.Id == address.Id) == null)
            {
                return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(EditAddressError.NotFound, CommonError.NoError);
            }
            var result = await base.EditAddress(address, auth);
            if (result.Success)
            {
                var newAddress = result.Content;
                if (newAddress != null && auth == null)
                {
                    var currentAddresses = Session.User.Addresses.ToList();
                    // Replaces the entry by Id, so the edited address moves to the end. For
                    // example, [A(1), B(2)] with 1 edited becomes [B(2), A'(1)].
                    currentAddresses.Remove(currentAddresses.FirstOrDefault(a => a.Id == address.Id));
                    currentAddresses.Add(newAddress);
                    Session = SessionBySession(Session, currentAddresses);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the newer timestamp entry first and falls back to a plain DateTime stored under
        /// the same key. Within the window it returns the cached Session.User, which requires a
        /// current session.
        /// </summary>
        protected override async Task<IResult<IUser, AccountError>> UpdateUserDataInternal(IAuthentication auth = null, bool isForceUpdate = false)
        {
            var lastReq = _keyValueDatabase.GetValue<CustomerDataUpdateInfoDatabaseEntry>(PrefCustomerDataLastTimeKey)?.LastTime ??
                       _keyValueDatabase.GetObsoleteValue<DateTime>(PrefCustomerDataLastTimeKey);
            var currentTime = _timeService.CurrentServerTime;
            // Example: a last update at 10:00:00 and a server time of 10:00:30 give 30 seconds.
            // That is under 60, so without force no request is made.
            var secFromLast = (currentTime - lastReq).TotalSeconds;
            if (secFromLast < SecForCustomerDataReq && !isForceUpdate)
            {
                return TicketingServiceResult<IUser, AccountError>.CreateSuccess(Session.User);
            }

            return await base.UpdateUserDataInternal(auth);
        }

        /// <summary>
        /// With explicit auth the base handles the result. Otherwise the converted customer
        /// replaces the session user and the throttle timestamp is renewed.
        /// </summary>
        protected override IResult<IUser, AccountError> HandleUpdateUserDataInternalSuccess(Ralranor.App.Module.VasWebApi.Models.Account.Customer customer, IEnumerable<Ralranor.App.Module.VasWebApi.Models.Account.Address> billingAddresses, IEnumerable<Ralranor.App.Module.VasWebApi.Models.Account.Address> accountAddresses, IAuthentication auth)
        {
            if (auth != null)
            {
                return base.HandleUpdateUserDataInternalSuccess(customer, billingAddresses, accountAddresses, auth);
            }

            var user = WebApiModelsToTicketingServiceModelsConverter.ConvertCustomerData(customer, billingAddresses);
            if (user != null)
            {
                var addresses = new List<IAddress>();

                // Account addresses go in first, then billing addresses. GetAddress depends on
                // this order, because it falls back to the first entry when there is no
                // residential one.
                foreach(var address in accountAddresses)
                {
                    var convertedAddress = WebApiModelsToTicketingServiceModelsConverter.ConvertAddress(address);

                    addresses.Add(convertedAddress);
                }

                foreach(var address in billingAddresses)
                {
                    var convertedAddress = WebApiModelsToTicketingServiceModelsConverter.ConvertAddress(address);

                    addresses.Add(convertedAddress);
                }

                // Locally held social pass and apprentice card numbers win over the server values.
                // For example, a session value X and a server value Y keep X, and a null session
                // value takes Y.
                var lastSocialPassNumber = Session?.User?.SocialPassNumber;
                var lastApprenticeCardNumber = Session?.User?.ApprenticeCardNumber;

                // The setter replaces BackgroundSystemType in its copy with the service's current
                // value, so this field matters only to the in-memory Session object.
                Session = new Session
                {
                    BackgroundSystemType = Session.BackgroundSystemType,
                    Credentials = Session.Credentials,
                    Token = Session.Token,
                    User = new User
                    {
                        FirstName = user.FirstName,
                        LastName = user.LastName,
                        PhoneNumber = user.PhoneNumber,
                        CustomerNumber = user.CustomerNumber,
                        Addition = user.Addition,
                        BirthDate = user.BirthDate,
                        SocialPassNumber = lastSocialPassNumber ?? user.SocialPassNumber,
                        ApprenticeCardNumber = lastApprenticeCardNumber ?? user.ApprenticeCardNumber,
                        Addresses = new System.Collections.ObjectModel.ReadOnlyCollection<IAddress>(addresses),
                        DataProtectionRulesAcceptanceDate = user.DataProtectionRulesAcceptanceDate,
                        DataProtectionRulesAccepted = user.DataProtectionRulesAccepted,
                        GeneralTermsAndConditionsAcceptanceDate = user.GeneralTermsAndConditionsAcceptanceDate,
                        GeneralTermsAndConditionsAccepted = user.GeneralTermsAndConditionsAccepted,
                        MarketingByMailAcceptanceDate = user.MarketingByMailAcceptanceDate,
                        MarketingByMailAccepted = user.MarketingByMailAccepted
                    },
                    IsPseudonymous = Session?.IsPseudonymous ?? false,
                    IsExpressCheckOutUser = Session?.IsExpressCheckOutUser ?? false,

                };

                // The timestamp is written only on this path, so the throttle covers only updates
                // of the session's own user that convert successfully.
                var currentTime = _timeService.CurrentServerTime;
                _keyValueDatabase.SetValue(PrefCustomerDataLastTimeKey, new CustomerDataUpdateInfoDatabaseEntry { LastTime = currentTime });

                return TicketingServiceResult<IUser, AccountError>.CreateSuccess(Session.User);
            }

            // A null conversion still returns success, with null content, and leaves the session
            // and timestamp unchanged.
            return TicketingServiceResult<IUser, AccountError>.CreateSuccess(user);
        }

        /// <summary>
        /// With user storage, the request is built only from the stored user and the order is not
        /// used. Without storage, the base builds it.
        /// </summary>
        protected override async Task<OnlineTicketRequest> CreateOnlineTicketRequest(Ticketing.Contracts.Orders.IOrder order, VasWebApi.WebApi.IAuthentication authWebApi)
        {
            if (_userStorage != null)
            {
                var user = await _userStorage.GetUserAsync();
                var travellerFirstName = user.FirstName;
                // The ticket-control value joins first and last name with a space. For example,
                // first name "A" and last name "B" give "A B".
                var travellerFirstSurname = user.FirstName + " " + user.LastName;
                var travellerLastSurname = user.LastName;

                var travellerGender = TicketingServiceModelsToWebApiModelsConverter.ConvertGenders(user.Gender);
                var travellerBirthDate = user.BirthDate;

                var controlTicketModel = new TicketControlModel
                {
                    Value = travellerFirstSurname,
                    Type = TicketControlTypes.Name,
                };
                var traceData = new TravellerDataModel
                {
                    FamilyName = travellerLastSurname,
                    GivenName = travellerFirstName,
                    Gender = travellerGender,
                    BirthDate = travellerBirthDate
                };
                var onlineTicketRequest = new OnlineTicketRequest
                {
                    TicketControl = controlTicketModel,
                    TravellerData = traceData
                };
                return onlineTicketRequest;
            }

            return await base.CreateOnlineTicketRequest(order, authWebApi);
        }

        protected override IEnumerable<Ticketing.Contracts.Products.IProduct> ConvertPricedProducts(IEnumerable<PricedProduct> pricedProducts, bool isTicketingApi, IEnumerable<ProductRequest> productRequests = null, bool fillStartAndDestStationParameter = false, IEnumerable<TariffInfo> tarifficationData = null)
        {
            // Delegates to the converter and passes the current Session along with the time and
            // product services.
            return WebApiModelsToTicketingServiceModelsConverter.ConvertPricedProducts(_timeService, _productService, Session, pricedProducts, isTicketingApi, _logger, productRequests, fillStartAndDestStationParameter, tarifficationData);
        }

        protected override async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApi.VasWebApiError>> GetFilteredProducts(DateTime tripDate, ProductFilter productFilter, VasWebApi.WebApi.IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            // When the session has a user, the search goes straight to the web API product search.
            // Otherwise the base decides.
            if (Session?.User != null)
            {
                return await VasWebApi.ProductSearchApi.FilteredProducts(tripDate, productFilter, auth, ct);
            }

            return  await base.GetFilteredProducts(tripDate, productFilter, auth, ct);
        }

        protected override async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApi.VasWebApiError>> GetFlatProducts(DateTime tripDate, CancellationToken ct = default(CancellationToken))
        {
            // Same rule as in GetFilteredProducts: a session user means a direct web API
            // flat-product search.
            if (Session?.User != null)
            {
                return await VasWebApi.ProductSearchApi.FlatProducts(tripDate, ct);
            }

            return await base.GetFlatProducts(tripDate, ct);
        }

        protected override async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApi.VasWebApiError>> GetRelationProducts(DateTime tripDate, Relation relation, int category = 0, VasWebApi.WebApi.IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            // Same rule for relation products. Category and auth are passed through unchanged.
            if (Session?.User != null)
            {
                return await VasWebApi.ProductSearchApi.RelationProducts(tripDate, relation, category, auth, ct);
            }
            return await base.GetRelationProducts(tripDate, relation, category, auth, ct);
        }

        /// <summary>
        /// Checks session addresses field by field. Id is not compared, so an address with a new Id
        /// but the same content counts as existing. Without a match, the base decides.
        /// </summary>
        protected override bool CheckAddressExistent(IAddress address)
        {
            if (Session?.User.Addresses != null)
            {
                foreach (var a in Session?.User.Addresses)
                {
                    if( a.IsCompanyAddress == address.IsCompanyAddress &&
                        a.AddressType == address.AddressType &&
                        a.Attn == address.Attn &&
                        a.City == address.City &&
                        a.CompanyName == address.CompanyName &&
                        a.CountryCode == address.CountryCode &&
                        a.Firstname == address.Firstname &&
                        a.HouseNumber == address.HouseNumber &&
                        a.HouseNumberAddition == address.HouseNumberAddition &&
                        a.Lastname == address.Lastname &&
                        a.Salutation == address.Salutation &&
                        a.Street == address.Street &&
                        a.Zip == address.Zip &&
                        a.Addition == address.Addition)
                        {
                            return true;
                        }
                }
            }
            
            return base.CheckAddressExistent(address);
        }

        /// <summary>
        /// Fails fast without a connection, and requires credentials whenever pay methods are
        /// requested. Order, message and content results keep their initial success values because
        /// nothing reloads them here, so only pay methods and tariff points can report errors.
        /// </summary>
        public async Task<IResult<LibraryDataType, RefreshCacheError>> RefreshCache(LibraryDataType data)
        {
            var connectivityResult = await _connectivityChecker.CheckConnectionAsync();
            if (connectivityResult == ConnectivityError.NoAvailableConnection)
            {
                return TicketingServiceResult<LibraryDataType, RefreshCacheError>.CreateCommonError(CommonError.Connection);
            }
            if (data.HasFlag(LibraryDataType.PayMethods))
            {
                if (Session?.Credentials == null)
                {
                    return TicketingServiceResult<LibraryDataType, RefreshCacheError>.CreateCommonError(CommonError.NoCredentials);
                }
            }
            (ICollection<IPayMethod> paymethods, Ralranor.App.Module.Ticketing.Contracts.Common.CommonError error) reloadPayMethodsResult = 
                (new List<IPayMethod>(), CommonError.NoError);
            (IEnumerable<Ticketing.Contracts.Orders.IOrder> orders, CommonError error) reloadOrdersResult = (new List<Ticketing.Contracts.Orders.IOrder>(), CommonError.NoError);
            bool reloadContentResult = true;
            CommonError reloadMessagesResult = CommonError.NoError;
            CommonError reloadTariffPointsResult = CommonError.NoError;

            // HasFlag with a combined mask is true only when all five flags are set. In that case
            // both caches are refreshed and errors are collected as flags.
            if (data.HasFlag(LibraryDataType.PayMethods | LibraryDataType.Order | LibraryDataType.Message | LibraryDataType.Content | LibraryDataType.TariffPoints))
            {
                reloadPayMethodsResult = await _payMethodsCacheStrategy.UpdateCache(this);
                reloadTariffPointsResult = await _tariffPointsCacheStrategy.UpdateTariffPoints();
                RefreshCacheError refreshErrors = RefreshCacheError.NoError;
                if (reloadPayMethodsResult.error != CommonError.NoError)
                {
                    refreshErrors |= RefreshCacheError.PayMethods;
                }

                if (reloadContentResult == false)
                {
                    refreshErrors |= RefreshCacheError.Content;
                }

                if (reloadOrdersResult.error != CommonError.NoError)
                {
                    refreshErrors |= RefreshCacheError.Order;
                }

                if (reloadMessagesResult != CommonError.NoError)
                {
                    refreshErrors |= RefreshCacheError.Message;
                }

                if (reloadTariffPointsResult != CommonError.NoError)
                {
                    refreshErrors |= RefreshCacheError.Tariff;
                }
                if (reloadPayMethodsResult.error == CommonError.NoError && 
                    reloadContentResult && 
                    reloadMessagesResult == CommonError.NoError && 
                    reloadOrdersResult.error == CommonError.NoError && 
                    reloadTariffPointsResult == CommonError.NoError)
                {
                    return TicketingServiceResult<LibraryDataType, RefreshCacheError>.CreateSuccess(data);
                }

                return TicketingServiceResult<LibraryDataType, RefreshCacheError>.CreateSpecificError(refreshErrors);
            }

            // Reached when not all five flags are set. For example, PayMethods|TariffPoints
            // refreshes both caches here, while Order alone refreshes nothing and succeeds.
            if (data.HasFlag(LibraryDataType.PayMethods))
            {
                reloadPayMethodsResult = await _payMethodsCacheStrategy.UpdateCache(this);
            }

            if (data.HasFlag(LibraryDataType.TariffPoints))
            {
                reloadTariffPointsResult = await _tariffPointsCacheStrategy.UpdateTariffPoints();
            }

            // Success returns the requested flags unchanged. Otherwise each failed part is added
            // to the error flags, for example PayMethods|Tariff when both reloads fail.
            if ((reloadPayMethodsResult.error == CommonError.NoError && 
                reloadOrdersResult.error == CommonError.NoError) && 
                reloadContentResult &&
                reloadMessagesResult == CommonError.NoError && 
                reloadTariffPointsResult == CommonError.NoError)
            {
                return TicketingServiceResult<LibraryDataType, RefreshCacheError>.CreateSuccess(data);
            }
            else
            {
                RefreshCacheError refreshErrors = RefreshCacheError.NoError;
                if (reloadPayMethodsResult.error != CommonError.NoError)
                {
                    refreshErrors |= RefreshCacheError.PayMethods;
                }

                if (reloadContentResult == false)
                {
                    refreshErrors |= RefreshCacheError.Content;
                }

                if (reloadOrdersResult.error != CommonError.NoError)
                {
                    refreshErrors |= RefreshCacheError.Order;
                }

                if (reloadMessagesResult != CommonError.NoError)
                {
                    refreshErrors |= RefreshCacheError.Message;
                }

                if (reloadTariffPointsResult != CommonError.NoError)
                {
                    refreshErrors |= RefreshCacheError.Tariff;
                }

                return TicketingServiceResult<LibraryDataType, RefreshCacheError>.CreateSpecificError(refreshErrors);
            }
        }

        /// <summary>
        /// Takes over the session returned by the base whenever there is one, even if the result is
        /// not a success.
        /// </summary>
        public override async Task<IResult<ISession, ChangeUserDataError>> ChangeUserData(IUser newData, IAuthentication auth = null, string externalPassword=null)
        { 
            var result = await base.ChangeUserData(newData, auth, externalPassword);
            var session = result.Content;
            if (session != null)
            {
                Session = session;
            }

            return result;
        }

        protected override async Task<SaveCustomerDataResult> SaveUserData(IUser newData, IAuthentication auth = null, string externalPassword=null)
        {
            // Saves against the current Session, with the contract auth converted to the web API
            // form.
            return await _customerDataStrategy.SaveCustomerData(newData, Session, TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth), externalPassword);
        }

        /// <summary>
        /// Prefers the residential address and otherwise takes the first address. Returns null when
        /// there is no session user.
        /// </summary>
        public override IAddress GetAddress()
        {
            IAddress result = null;
            if (Session?.User != null)
            {
                result = Session.User.Addresses.FirstOrDefault(a => a.AddressType == AddressType.Residential) ??
                         Session.User.Addresses.FirstOrDefault();
            }
            return result;
        }

        public override async Task<IResult<EmptyContent, ChangeCredentialsError>> ChangePassword(string oldPassword, string newPassword,
            IAuthentication auth = null)
        {
            // Without auth, the old password is checked against the stored credentials first, and
            // a mismatch returns OldPasswordInvalid without calling the base.
            if (auth == null && Session != null && oldPassword != Session.Credentials.Password)
            {
                return TicketingServiceResult<EmptyContent, ChangeCredentialsError>.CreateSpecificError(ChangeCredentialsError.OldPasswordInvalid);
            }
            var result = await base.ChangePassword(oldPassword, newPassword, auth);
            // After a successful change for the session user, the session is rebuilt with the same
            // email and the new password, so later local checks use the new value.
            if (result.Success && auth == null)
            {
                var user = Session?.User;
                var credentials = new Ticketing.TicketingService.Models.Account.Credentials { Email = Session?.Credentials?.Email, Password = newPassword };
                Session = new Session
                {
                    Credentials = credentials,
                    User = user,
                    IsPseudonymous = Session.IsPseudonymous,
                    IsExpressCheckOutUser = Session.IsExpressCheckOutUser,
                    BackgroundSystemType = Session.BackgroundSystemType,
                    Token = Session.Token,
                };
            }
            return result;
        }
    }
}
