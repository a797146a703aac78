using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Acknowledge;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.GenericPayment;
using Ralranor.App.Module.Ticketing.Contracts.Messaging;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
using Ralranor.App.Module.Ticketing.Contracts.Service;
using Ralranor.App.Module.Ticketing.Contracts.Settings;
using Ralranor.App.Module.Ticketing.Contracts.Shop;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.Contracts.Wallet;

namespace Ralranor.App.Module.Ticketing.Contracts
{
    /// <summary>
    /// Contract for the ticketing backend client. Most members take an optional IAuthentication,
    /// and a null there means the current session. Results come back as IResult pairs of content
    /// type and error type instead of thrown errors, so callers must check which side is filled
    /// before reading the content.
    /// </summary>
    public interface ITicketingService
    {
        /// <summary>
        /// Property of the currently selected Ticketing Platform
        /// </summary>
        BackgroundSystemType BackgroundSystemType { get; }
        /// <summary>
        /// The current customer session, or null when nobody is logged in.
        /// </summary>
        ISession Session { get; }
        /// <summary>
        /// Select the BG system that is used.
        /// </summary>
        /// <param name="bgsType">The concrete BG system to use</param>
        Task SelectBackgroundSystem(BackgroundSystemType bgsType);
        /// <summary>
        /// Loads all available notifications from the backend.
        /// </summary>
        /// <returns>All notifications from the backend, if available</returns>
        Task<IResult<string, NotificationError>> LoadCustomerNotifications(IAuthentication auth);
        /// <summary>
        /// Attempts to login the customer with the given credentials.
        /// If successful, all customer data is loaded from the backend end and memory structures are initialized.
        /// </summary>
        /// <param name="credentials">The login information of a customer.</param>
        /// <param name="isAppClipUpgrade">only to be used by AppClip/Torch</param>
        /// <returns>ILoginResult indicating whether login was successful or whether it failed with the respective error code.</returns>
        Task<IResult<ISession, LoginError>> Login(ICredentials credentials, bool isAppClipUpgrade = false);

        /// <summary>
        /// Logs customer out of the system.
        /// All memory structures are cleared and all customer information is discarded
        /// </summary>
        Task Logout(IAuthentication auth = null);

        /// <summary>
        /// Creates a pseudonymous user.
        /// A pseudonymous user does have neither a login nor a password and is character per authentication token only.
        /// User cannot do any ticketing actions on the backend, but does have general access.
        /// </summary>
        /// <param name="signupInformation">Only a surname is needed as input information.</param>
        Task<IResult<SignUpPseudonymousResponseTs, SignUpError>> SignupPseudonymous(SignUpPseudonymousRequestTs signupInformation);

        /// <summary>
        /// Registers a new customer at the backend.
        /// If successful, the customer is automatically logged in.
        /// </summary>
        /// <param name="signupInformation">The user data to register.</param>
        Task<IResult<EmptyContent, SignUpError>> SignUp(ISignupInformation signupInformation);

        /// <summary>
        /// Update the customerstate of pseudonymous customer to non-pseudonymous
        /// </summary>
        /// <param name="signupInformation">The user data to register.</param>
        Task<IResult<EmptyContent, SignUpError>> UpgradeAccount(ISignupInformation signupInformation);

        /// <summary>
        /// Log out the customer from the server, it doesn't clear all memory structures.
        /// </summary>
        Task<IResult<EmptyContent, SignOutError>> SignOut(IAuthentication auth = null);

        /// <summary>
        /// Get backend Info that might be new on every start (like Sentry Conficuration)
        /// </summary>
        Task<IResult<IBackendStatus, EmptyError>> GetBackendSatus();

        /// <summary>
        /// Change all user data. If the email address is to be changed, the password has to be provided. This is mandatory.
        /// </summary>
        /// <param name="newData">Complete user data to set</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        /// <param name="externalPassword">Provide this if you gathered user credentails prior from @sa login or customer data. This avoids multiple requests.</param>
        Task<IResult<ISession, ChangeUserDataError>> ChangeUserData(IUser newData, IAuthentication auth = null, string externalPassword = null);


        /// <summary>
        /// Returns the customer's email password rules
        /// </summary>
        /// <returns>PasswordValidityRules : email-FORMAT and password-FORMAT</returns>
        Task<IResult<PasswordValidityRules, PasswordValidityRulesError>> GetPasswordValidityRules();

        /// <summary>
        ///  return the null-language customer if given IAuthentication is not the logged in customer
        /// </summary>
        Task<IResult<IUser, AccountError>> GetCustomer(IAuthentication auth = null);

        /// <summary>
        /// Get customers addresses (either active or inactive ones, depending on the parameter)
        /// </summary>
        /// <param name="type">active or deleted user addresses</param>
        Task<IResult<IEnumerable<IAddress>, GetAddressErrors>> GetAddresses(AddressType type, IAuthentication auth = null);

        /// <summary>
        /// Create a new address. Should the given address already exist, it will be reactivated on the server then the given address are merged with the server one.
        /// </summary>
        Task<IResult<IAddress, CreateAddressError>> CreateAddress(IAddress address, IAuthentication auth = null);

        /// <summary>
        /// Create a new customer with an address. Should the given address already exist, it will be reactivated on the server then the given address are merged with the server one.
        /// </summary>
        Task<IResult<EmptyContent, SignUpWithAddressError>> SignUpWithAddress(ISignupInformation signupInformation, IEnumerable<IAddress> addresses);

        /// <summary>
        /// Update given address
        /// </summary>
        Task<IResult<IAddress, EditAddressError>> EditAddress(IAddress address, IAuthentication auth = null);

        /// <summary>
        /// Update all user data.
        /// </summary>
        /// <param name="isForceUpdate">Indicates whether to update if everything is up-to-date (needed because it's often set to false in the beginning)</param>
        Task<IResult<EmptyContent, EmptyError>> UpdateUserData(IAuthentication auth = null, bool isForceUpdate = false);

        /// <summary>
        /// Change password directly on the server without any further communication necessary.
        /// </summary>
        /// <param name="oldPassword">old password of user</param>
        /// <param name="newPassword">new password to set</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<EmptyContent, ChangeCredentialsError>> ChangePassword(string oldPassword, string newPassword, IAuthentication auth = null);

        /// <summary>
        /// Check if the remote server could be accessed properly.
        /// </summary>
        Task<IResult<bool, ChangeCredentialsError>> CheckConnectivty();

        /// <summary>
        /// Initiate a password change procedure on the server
        /// </summary>
        /// <param name="eMail">user e-mail</param>
        Task<IResult<EmptyContent, ForgotPasswordError>> ForgotPassword(string eMail);

        //orders
        
        /// <summary>
        /// Get orders.
        /// </summary>
        /// <param name="orderParameter">search parameter</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<IEnumerable<IOrder>, RetrievalError>> GetOrders(OrderParameter orderParameter, IAuthentication auth = null);

        /// <summary>
        /// Get not cancelled orders
        /// </summary>
        /// <param name="orderParameter">search parameter</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<IEnumerable<IOrder>, RetrievalError>> GetNotCancelledOrders(OrderParameter orderParameter, IAuthentication auth = null);
      
        /// <summary>
        /// Get orders by the response of the previous OrdersWithActiveTickets endpoint call
        /// </summary>
        /// <param name="orderParameter">search parameter</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<IEnumerable<IOrder>, RetrievalError>> GetOrdersByIds(OrdersRequestTs orderParameter, IAuthentication auth = null);

        /// <summary>
        /// Get orders for orders with validity of today or in the future (optional parameter of days in past) or orders with no ticket attached
        /// </summary>
        /// <param name="lastKnownOrderNumber">The last ordernumber stored on device</param>
        /// <param name="auth">User Authentification</param>
        /// <returns>List of Orders</returns>
        Task<IResult<IEnumerable<IOrder>, RetrievalError>> OrdersWithActiveTickets(long? lastKnownOrderNumber = null, IAuthentication auth = null);

        /// <summary>
        /// Get orders for orders with validity of today or in the future (optional parameter of days in past) or orders with no ticket attached
        /// </summary>
        /// <param name="orderParameter">search parameter</param>
        /// <param name="auth">User Authentification</param>
        /// <returns>List of Orders</returns>
        Task<IResult<IEnumerable<OrderHistoryTs>, RetrievalError>> OrdersHistory(OrderHistoryParameter orderParameter, IAuthentication auth = null);

        /// <summary>
        /// Get concrete orders from the backend. This operation is only intended when doing an invoice lookup (see <see cref="IInvoiceService"/>)
        /// </summary>
        /// <param name="orderNumbersList">List of Order Numbers for Orders to retrieve</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<IEnumerable<IOrder>, GetOrdersErrors>> GetSpecificOrders(IEnumerable<long> orderNumbersList, IAuthentication auth = null);
        
        /// <summary>
        /// Send email with invoice as pdf attachment
        /// </summary>
        /// <param name="orderId">list of orderIds of which the invoice should be downloaded from the server as a file in one pdf</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<EmptyContent, RequestInvoiceError>> SendInvoiceMail(long orderId, IAuthentication auth = null);

        /// <summary>
        /// Download invoice file for given orderId
        /// </summary>
        /// <param name="order">list of orderIds of which the invoice should be downloaded from the server as a file in one pdf</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<Stream, RequestInvoiceError>> DownloadInvoice(IEnumerable<long> order, IAuthentication auth = null);

        /// <summary>
        /// Activate a ticket segment on the server.
        /// </summary>
        /// <param name="count">numebr of tickets to activate</param>
        /// <param name="order"><see cref="IOrder"/> to activate</param>
        /// <param name="sale">ticket to activate</param>
        /// <param name="parameters">activation parameters</param>
        /// <param name="startStationId">start station</param>
        /// <param name="destinationStationId">destination station</param>
        /// <param name="relation">connection of start and destination station</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        /// <param name="departure">departure date and time</param>
        Task<IResult<IOrder, IActivateTicketSegmentErrorModel>> ActivateTicketSegments(IOrder order, ISale sale, IProductParameterSet parameters, int count = 1, string startStationId = null, string destinationStationId = null, ITariffRelation relation = null, IAuthentication auth = null, DateTime? departure = null);

        /// <summary>
        /// This method creates an generic Entitlement for a Flex offline ticket is not depending on lists like generalArea and not validity information.
        /// The call will return an asycn result. To get informed about the outcome the result of method has to be checked within the selected timeout
        /// </summary>
        /// <param name="order">order to entitle</param>
        /// <param name="sale">ticket to entitle</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<IOrder, IActivateTicketSegmentErrorModel>> CreateEntitlement(IOrder order, ISale sale, IAuthentication auth = null);

        /// <summary>
        /// This method creates an reservation Entitlement for a Flex offline ticket is not depending on lists like generalArea and not validity information.
        /// Only retrieded from API when EnableReservation is true;
        /// The call will return an asycn result. To get informed about the outcome the result of method has to be checked within the selected timeout
        /// </summary>
        /// <param name="order">order to entitle</param>
        /// <param name="sale">ticket to entitle</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<IOrder, IActivateTicketSegmentErrorModel>> CreateReservationEntitlement(IOrder order, ISale sale, IAuthentication auth = null);

        /// <summary>
        /// Acknowledge to the server that all activated ticket segments have been dispatched to all connected devices.
        /// </summary>
        /// <param name="acknowledgeTicketDownloadList">list of order IDs downloaded</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<EmptyContent, AcknowledgeTicketError>> AcknowledgeTicketsDownload(AcknowledgeTicketDownloadList acknowledgeTicketDownloadList, IAuthentication auth = null);

        #region Retrieval of Tariff Information

        /// <summary>
        /// Search for tariff points that match the given search term.
        /// </summary>
        /// <param name="searchTerm">search term</param>
        /// <param name="constraint">tariff point constraints</param>
        /// <param name="isTicketingApi">Is fetched from ticket-api.</param>
        Task<IResult<IEnumerable<ITariffPoint>, EmptyError>>
            FindTariffPoints(string searchTerm, ITariffPoint constraint = null, bool isTicketingApi = false, bool includeTariffZones = false, bool filterWithNonNumberZoneDescription = false, IEnumerable<string> filterIncludeTariffZones = null);

        /// <summary>
        /// Search for tariff points that match the given tariff point numbers.
        /// </summary>
        /// <param name="idents">Idents to match Tariff points against.</param>
        Task<IResult<IEnumerable<ITariffPoint>, EmptyError>> FindTariffPoints(IEnumerable<string> idents);

        /// <summary>
        /// Location-based overload of FindTariffPoints, returning the same result shape as the
        /// search-term and ident overloads. The constraint and isTicketingApi parameters have the
        /// same defaults as in the search-term overload, so a call with only a location behaves
        /// like the other overloads called without those options.
        /// </summary>
        Task<IResult<IEnumerable<ITariffPoint>, EmptyError>> FindTariffPoints(ILocation location, ITariffPoint constraint = null, bool isTicketingApi = false);

        /// <summary>
        /// Search buyable products that match the given data.
        /// </summary>
        /// <param name="tripDate">start of schedule</param>
        /// <param name="relation">tariff relation</param>
        /// <param name="isTicketingApi">Is fetched from ticket-api.</param>
        /// <param name="fillStartDestParameters">should be provided for tariff relations that return more than one product.</param>
        Task<IResult<IEnumerable<IProduct>, EmptyError>> FindProducts(DateTime tripDate, ITariffRelation relation, bool isTicketingApi = false, bool fillStartDestParameters = false);

        /// <summary>
        /// The product request arrives already encoded as a string, and isTicketingApi has no
        /// default here, unlike FindProducts. Every caller must choose the API variant explicitly.
        /// </summary>
        Task<IResult<IEnumerable<IProduct>, EmptyError>> FindProductsWithProductRequest(string encodedProductRequest, bool isTicketingApi);

        /// <summary>
        /// Same tripDate and isTicketingApi pair as FindProducts, but without a tariff relation, so
        /// the products are selected by date alone.
        /// </summary>
        Task<IResult<IEnumerable<IProduct>, EmptyError>> FindFlatProducts(DateTime tripDate, bool isTicketingApi = false);

        /// <summary>
        /// Takes no relation, zone list or request filter. The only inputs are the trip date and
        /// the API variant.
        /// </summary>
        Task<IResult<IEnumerable<IProduct>, EmptyError>> GetAllProducts(DateTime tripDate, bool isTicketingApi = false);

        /// <summary>
        /// Search for products by given zone list
        /// </summary>
        /// <param name="zoneList">List of zones to search for</param>
        /// <param name="tripDate">Date of trip</param>
        /// <param name="isTicketingApi">Find method shopping cart version</param>

        Task<IResult<IEnumerable<IProduct>, EmptyError>> FindProductsByZoneList(IEnumerable<string> zoneList, DateTime tripDate, bool isTicketingApi);

        /// <summary>
        /// Find products with given external information lookup (used e.g. for ticket-api when used from within ticket-app via the LNavi upgrade)
        /// </summary>
        /// <param name="informationSystemResult">result of external system information query (JSON-encoded)</param>
        /// <param name="connections">Connection filter</param>
        /// <param name="isTicketingApi">Find method shopping cart version</param>
        Task<IResult<IDictionary<int, IEnumerable<IProduct>>, ProductsOnExternalInfoError>> FindProductsByInformation(string informationSystemResult, IEnumerable<int> connections = null, bool isTicketingApi = false);

        /// <summary>
        /// Id-based variant of FindProductsByInformation. The dictionary is keyed by int in both
        /// methods, and the connections filter is also a sequence of ints. Here each value is an
        /// ICollection rather than an IEnumerable, so callers get a count and can add to it without
        /// enumerating first.
        /// </summary>
        Task<IResult<IDictionary<int, ICollection<IProduct>>, ProductsOnExternalInfoError>> FindProductsByInformationId(string idResult, IEnumerable<int> connections = null, bool isTicketingApi = false);
        #endregion

        #region customer payment related 

        /// <summary>
        /// The current user has to register a new payment method at the server.
        /// </summary>
        Task<IEnumerable<PayMethodDefinition>> GetAvailablePayMethodTypesAndModesForPayment();

        /// <summary>
        /// Obtain a list of all pay methods that can be created by customer.
        /// </summary>
        Task<IEnumerable<PayMethodDefinition>> GetAvailablePayMethodTypesAndModesForCreation();

        /// <summary>
        /// Create a new customer payment method
        /// </summary>
        /// <param name="creationParameters">the specification of the pay method to create</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<IPayMethod, ICreatePayMethodError>> CreatePayMethod(IPayMethodCreationParameters creationParameters, IAuthentication auth = null);

        /// <summary>
        /// Start the registration of a pay method at PayOne. PayOne will return a redirect URL, that has to be invoked in order to
        /// finish registration. Return URL parameter should be equal to the parameter given in CompletePayMethodRegistration
        /// </summary>
        /// <param name="creationParameters">the specification of the pay method to create</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<StartRegisterResult, StartRegistrationError>> StartPayMethodRegistration(StartRegistrationParameter creationParameters, IAuthentication auth = null);

        /// <summary>
        /// Complete the registration process of a pay method at PayOne. This function should be called after invoking the PayOne registration page,
        /// that is obtained by StartPayMethodRegistration
        /// </summary>
        /// <param name="creationParameters">the specification of the pay method to create</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<CompleteRegistrationResult, ICompletePayMethodError>> CompletePayMethodRegistration(CompleteRegistrationParameter creationParameters, IAuthentication auth = null);

        /// <summary>
        /// Obtain API token for drop-in ui js snippet for BrainTree pay methods
        /// </summary>
        Task<IResult<string, EmptyError>> GetBrainTreeClientToken(IAuthentication auth = null);
        
        /// <summary>
        /// Obtain all pay methods for the logged-in customer
        /// </summary>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<ICollection<IPayMethod>, RetrievalError>> GetPayMethods(IAuthentication auth = null);

        /// <summary>
        /// Used for deleting a pay method. This only invalidates the current pay method at the server on application side, of course it can
        /// be used again on server side at POS. There is no API for fully deleting a pay method.
        /// </summary>
        /// <param name="payMethod">the pay method to invalidate</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<EmptyContent, ExpirePayMethodError>> DeactivatePayMethod(IPayMethod payMethod, IAuthentication auth = null);

        #endregion

        #region order shopping cart

        /// <summary>
        /// Order Ticketing Shopping Cart with specified pay method
        /// </summary>
        /// <param name="cart">ShoppingCart with Products to be ordered.</param>
        /// <param name="payMethod"><see cref="IPayMethod"/> the PayMethod to use</param>
        /// <param name="endpointStatistic">endpoint statistic</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        /// <param name="billingAddressId">billing address id</param>
        /// <param name="DoNotCreateTicketOnPurchase">Is denied when StoreCustomerCards is enabled.</param>
        /// <param name="enableBuyingTicketInThePast">Do not check if the departure date was in the past.</param>
        /// <param name="additionalPaymentData">Additional Data provided in the form of a JSON-String</param>
        /// <remarks>Any SecurityType which is not <see cref="ISecurityTypeBackendOffline"/> might be a suitable SecurityType</remarks>
        Task<IResult<IOrderWrapper, IOrderingError>> OrderShoppingCart(IShoppingCart cart, IPayMethod payMethod,
            EndpointStatistics endpointStatistic = null, IAuthentication auth = null, string billingAddressId = null,
            bool DoNotCreateTicketOnPurchase = false, bool enableBuyingTicketInThePast = false, string additionalPaymentData = null);

        /// <summary>
        /// Confirm Reservation
        /// </summary>
        /// <param name="request">Information to confirm Reservation</param>
        Task<bool> ConfirmReservation(IConfirmReservationRequest request);

        /// <summary>
        /// Complete ordering for Partner Channel Payment
        /// </summary>
        /// <param name="endpointStatistic">endpoint statistic</param>
        /// <param name="request">CompleteOrderTs</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        /// <param name="billingAddressId">billing address guid</param>
        /// <param name="DoNotCreateTicketOnPurchase">Is denied when StoreCustomerCards is enabled.</param>
        Task<IResult<IOrderWrapper, IOrderingError>> CompleteOrderShoppingCart(CompletePayOrderTicketingRequest request,
            EndpointStatistics endpointStatistic = null, IAuthentication auth = null, string billingAddressId = null, bool DoNotCreateTicketOnPurchase = false);
        #endregion

        #region prepaid service

        /// <summary>
        /// Top up a prepaid card.
        /// </summary>
        /// <param name="parameters">top-up specification</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<IPayMethod, TopUpPrepaidError>> TopUpPrepaidPayMethod(ITopUpParameters parameters, IAuthentication auth = null);
        
        /// <summary>
        /// Query a prepaid card.
        /// </summary>
        /// <param name="payMethod">the prepaid card to query</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<IPrepaidCredit, PrepaidError>> PrepaidCreditQuery(IPayMethod payMethod, IAuthentication auth = null);

        #endregion

        #region MessageCenter_Services

        /// <summary>
        /// Gets customer messages
        /// </summary>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<IEnumerable<IMessage>, RetrievalError>> GetMessages(IAuthentication auth = null);

        /// <summary>
        /// Deletes a message
        /// </summary>
        /// <param name="msg">Message that should be deleted</param>
        /// <param name="auth">user authentication (or null for current session)</param>
        void DeleteMessage(IMessage msg, IAuthentication auth = null);


        #endregion

        #region Misc

        /// <summary>
        /// Get static content info from the backend. Info is either null or contains predefined values.
        /// </summary>
        /// <param name="path">uri path</param>
        /// <param name="dateTimeOffset">date and time</param>
        /// <param name="staticUrlPath">static url path</param>
        Task<IResult<IStaticContentInfo, CommonError>> GetStaticContent(string path, DateTimeOffset? dateTimeOffset, string staticUrlPath = null);

        /// <summary>
        /// Synchronize content from the backend.
        /// All files are downloaded from the backend and are cached on the local device.
        /// </summary>
        /// <param name="languageId">language</param>
        /// <param name="fileName">name of file</param>
        /// <param name="fileExtension">filename extension withou leading point</param>
        /// <param name="folderName">top-level folder name</param>
        /// <param name="subPathCache">relative path without ending backslash to the download directory</param>
        /// <param name="subPathServer">relative path without ending backslash to the server directory</param>
        /// <param name="staticUrlPath">static url path</param>
        Task<CommonError> LoadContent(ContentLanguageId languageId, string fileName, string fileExtension, string folderName, string subPathCache = null, string subPathServer = null, string staticUrlPath = null);

        /// <summary>
        /// Get the specified file from content backend resource.
        /// </summary>
        /// <param name="languageId">language</param>
        /// <param name="fileName">name of file</param>
        /// <param name="fileExtension">filename extension withou leading point</param>
        /// <param name="folderName">top-level folder name</param>
        /// <param name="subPath">relative path without ending backslash to the download directory</param>
        Task<IResult<IContent, ContentError>> GetContent(ContentLanguageId languageId, string fileName, string fileExtension, string folderName,  string subPath = null);

        /// <summary>
        /// Checks the quality of a product (e.g. usefull for flex ticket that can be presented to the user)
        /// </summary>
        /// <param name="product">Product that should be checked</param>
        /// <param name="orderingError">Error that told the User that there is a problem with the product</param>
        bool ProductCompletelyDefined(IProduct product,IOrderingError orderingError = null);
        #endregion

        #region deregistration

        /// <summary>
        /// Delete non-pseudonymous customer (so that customer cannot log in again and needs to re-register)
        /// </summary>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<EmptyContent, DeleteCustomerError>> DeleteCustomer(string email, IAuthentication auth = null);

        /// <summary>
        /// Delete pseudonymous customer (so that customer is gone, but can just sign up again as a pseudonymous customer)
        /// </summary>
        /// <param name="auth">user authentication (or null for current session)</param>
        Task<IResult<EmptyContent, DeleteCustomerError>> DeregisterCustomer(IAuthentication auth = null);

        /// <summary>
        /// Resend activation email to the given mail address
        /// </summary>
        Task<IResult<EmptyContent, ResendActivationEmailError>> ResendActivationEmail(string email);

        /// <summary>
        /// Download a zip containing the right of access information as defined in GDPR
        /// </summary>
        Task<IResult<Stream, EmptyError>> RightOfAccessDownloadZip(IAuthentication auth);

        /// <summary>
        /// Download the order image (e.g. image of barcode or flex ticket screen)
        /// </summary>
        Task<IResult<OrderImageModel, OrderImageErrors>> GetOrderImage(IAuthentication auth, long orderNumber, int imageWidth);
        #endregion
        /// <summary>
        /// Synchronous factories that build failed results of exactly the type OrderShoppingCart
        /// returns. A caller can reject an unusable pay method without calling the backend, and
        /// still hand back the same result shape as a real order attempt.
        /// </summary>
        IResult<IOrderWrapper, IOrderingError> CreateInvalidPaymentError();
        /// <summary>
        /// Same result type as OrderShoppingCart, meant for a cart that holds no products. A caller
        /// can stop before ordering and still return a result the order path understands.
        /// </summary>
        IResult<IOrderWrapper, IOrderingError> CreateShoppingCartEmptyError();

        /// <summary>
        /// Produces the IActivateTicketSegmentErrorModel result type that ActivateTicketSegments
        /// returns. successfulActivations is passed through as a string, so a partial activation
        /// can report which activations had already succeeded before the failing sale id.
        /// </summary>
        IResult<IOrder, IActivateTicketSegmentErrorModel> CreateActivateTicketSegmentSaleIdError(string successfulActivations);
        /// <summary>
        /// Same pattern as the sale id factory, but for a failing order id. The
        /// successfulActivations text is kept in the error result.
        /// </summary>
        IResult<IOrder, IActivateTicketSegmentErrorModel> CreateActivateTicketSegmentOrderIdError(string successfulActivations);
        /// <summary>
        /// Same pattern as the sale id factory, but for a failing tariff point id. The activations
        /// that had already succeeded travel with the error.
        /// </summary>
        IResult<IOrder, IActivateTicketSegmentErrorModel> CreateActivateTicketSegmentTPIdError(string successfulActivations);

        /// <summary>
        /// Liveness probe. Success carries EmptyContent, so the only information is whether the
        /// result holds content or an error.
        /// </summary>
        Task<IResult<EmptyContent, EmptyError>> IsAlive();
        /// <summary>
        /// Database probe. Unlike IsAlive, success carries a DatabaseAliveResponse, so callers must
        /// read its content rather than treat success alone as healthy.
        /// </summary>
        Task<IResult<DatabaseAliveResponse, EmptyError>> IsDatabaseAlive();
        /// <summary>
        /// Check if ticketapiservice is alive along with some datapoints
        /// </summary>
        /// <param name="maxErrors">Will stop on this number of errors</param>
        /// <returns>Report on ticketservice status</returns>
        Task<IResult<string, EmptyError>> HealthCheck(int maxErrors);

        /// <summary>
        /// First step of a SEPA pay method registration. The response from this call feeds
        /// CompleteSepaPayMethodRegistration, and failures use the same ICreatePayMethodError type
        /// as CreatePayMethod.
        /// </summary>
        Task<IResult<LogPaySepaStartRegistrationResponse, ICreatePayMethodError>> StartSepaPayMethodRegistration(LogPaySepaStartRegistrationRequest sepaParams, IAuthentication auth = null);

        /// <summary>
        /// Second step of the SEPA registration. Only this step yields the IPayMethod, so a started
        /// but uncompleted registration produces no usable pay method.
        /// </summary>
        Task<IResult<IPayMethod, ICreatePayMethodError>> CompleteSepaPayMethodRegistration(CompleteSepaPayMethodRegistrationRequest sepaParams,IAuthentication auth = null);

        #region apple/google wallet
        /// <summary>
        /// Both wallet pass methods take the same CreateTransitPassRequest and differ only in their
        /// platform-specific response type. A caller can build one request and send it to either.
        /// </summary>
        Task<IResult<CreateTransitPassAppleResponse, EmptyError>> CreateAppleTransitPass(CreateTransitPassRequest request, IAuthentication auth = null);
        /// <summary>
        /// Google counterpart of CreateAppleTransitPass. The request type and the EmptyError
        /// failure type are the same as for Apple.
        /// </summary>
        Task<IResult<CreateTransitPassGoogleResponse, EmptyError>> CreateGoogleTransitPass(CreateTransitPassRequest request, IAuthentication auth = null);
        #endregion

        #region Credit Shops
        /// <summary>
        /// auth has no null default here, unlike most members. Every caller must pass an
        /// authentication explicitly.
        /// </summary>
        Task<IResult<ICreditStock, EmptyError>> GetCreditStock(IGetCreditStock request, IAuthentication auth);
        #endregion

        #region Test API

        /// <summary>
        /// Delete a customer token. Only used to invalidate the token that has been used to access this api call.
        /// Only to test the ticket-app ticketing service to react correctly when a token has been deleted
        /// due to reasons only known on the server side.
        /// Should only be used by test application but who knows until when...
        /// </summary>
        Task<IResult<EmptyContent, EmptyError>> DeleteCustomerToken(IDeleteCustomerToken request, string apiKey, IAuthentication auth);
        #endregion
        #region Torch

        /// <summary>
        /// Static search tariff points, for the Torch app.
        /// </summary>
        Task<IResult<StaticSearchTariffPointsResponse, CommonError>> StaticSearchTariffPoints(StaticSearchTariffPointsRequest request);

        /// <summary>
        /// Cancel order items by items identifiers, for the Torch.
        /// </summary>
        Task<IResult<EmptyContent, CommonError>> RefundSalesWithKey(RefundSalesRequest request, IAuthentication auth = null);

        /// <summary>
        /// Cancel and refund Reservations, for the Torch.
        /// </summary>
        Task<IResult<EmptyContent, CommonError>> CancelReservationOrder(CancelReservationRequest cancelReservationRequest, IAuthentication auth = null);

        #endregion
        /// <summary>
        /// Returns the customer's address for Sh@reBoarding: Deprecated
        /// </summary>
        /// <returns>ADDRESS</returns>
        IAddress GetAddress();
    }
}
