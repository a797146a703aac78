/*
 * Collects the relative endpoint paths that the URL builders put after the base address, grouped
 * by area, with nested Information, Service and ProductSearch classes for prefixed sets. Values
 * are sent to the server as written and are also matched exactly against ServerPathsNonWS.
 * Changing a string therefore changes both the request URL and which base address serves it.
 * Constant names do not always match their values, so go by the value when tracing a request.
 */
using System;

namespace Ralranor.App.Module.VasWebApi
{
    public static class VasWebApiPaths
    {
        /// <summary>
        /// DeleteCustomer here is a different route from Service.DeleteCustomer
        /// ("Service/DeleteCustomer"), which the API-key delete call uses.
        /// </summary>
        public const string Login = "Account/Login";
        public const string Deregister = "Account/Deregister";
        public const string DeleteCustomer = "Account/DeleteCustomer";
        public const string CustomerData = "Account/CustomerData";
        public const string PasswordSecurityRules = "Settings/Password";
        public const string GetPayMethods = "Account/PayMethods";
        public const string HidePayMethod = "Account/HidePayMethod";
        /// <summary>
        /// Name and value differ: the route carries a Get prefix that the constant name drops.
        /// </summary>
        public const string CustomerStatus = "Account/GetCustomerStatus";
        /// <summary>
        /// The two wallet constants differ only in their first segment; both end in
        /// CreateTransitPass.
        /// </summary>
        public const string CreateGoogleTransitPass = "GoogleWallet/CreateTransitPass";
        public const string CreateAppleTransitPass = "AppleWallet/CreateTransitPass";

        /// <summary>
        /// SendInvoice and GetOrders also exist in Service with a different first segment, so the
        /// qualified name decides which route is hit.
        /// </summary>
        public const string PlaceOrder = "Shop/PlaceOrder";
        public const string GetOrder = "Shop/GetOrder";
        public const string Orders = "Shop/Orders";
        public const string OrdersWithAvailableEntitlements = "Shop/OrdersWithAvailableEntitlements";
        public const string GetOrders = "Shop/GetOrders";
        public const string GetNotCancelledOrders = "Shop/GetNotCancelledOrders";
        public const string OrdersWithActiveTickets = "Shop/OrdersWithActiveTickets";
        public const string OrderHistory = "Shop/OrderHistory";
        public const string CreateEntitlement = "Shop/CreateEntitlement";
        public const string CreateReservationEntitlement = "Shop/CreateReservationEntitlement";
        public const string SendInvoice = "Shop/SendInvoice";
        public const string DownloadInvoice = "Shop/DownloadInvoice";
        /// <summary>
        /// Three separate routes sharing a DownloadInvoices prefix. A ServerPathsNonWS entry for
        /// one of them does not cover the others, because matching is exact.
        /// </summary>
        public const string DownloadInvoices = "Shop/DownloadInvoices";
        public const string DownloadInvoicesProgress = "Shop/DownloadInvoicesProgress";
        public const string DownloadInvoicesResult = "Shop/DownloadInvoicesResult";
        /// <summary>
        /// These names end in Request while the values name TicketDownload routes, e.g.
        /// AcknowledgeDownloadAsListRequest maps to "Shop/AcknowledgeTicketDownloadList".
        /// </summary>
        public const string AcknowledgeDownloadRequest = "Shop/AcknowledgeTicketDownload";
        public const string AcknowledgeDownloadAsListRequest = "Shop/AcknowledgeTicketDownloadList";
        public const string GetOrderImage = "Shop/GetOrderImage";
        public const string GetCreditStock = "Shop/GetCreditStock";
        public const string RightOfAccess = "Gdpr/RightOfAccess";

        /// <summary>
        /// The value spells Paymethod with a lower-case m. Because list matching is case-sensitive,
        /// a ServerPathsNonWS entry must copy this spelling exactly.
        /// </summary>
        public const string RegisterPayMethod = "Account/RegisterPaymethod";
        /// <summary>
        /// Three-segment provider routes under the plural Payments/ prefix. The singular Payment/
        /// prefix further down is a separate route family.
        /// </summary>
        public const string ReConfirmCustomer = "Payments/LogPay/ReConfirmCustomer";
        public const string RegisterPayMethodLogPay = "Payments/LogPay/RegisterPayMethod";
        public const string RegisterPayMethodLogPayPayPal = "Payments/LogPay/RegisterPayMethodPayPal";
        public const string RegisterPayMethodLogPayDirect = "Payments/LogPay/RegisterPayMethodLogPayDirect";
        public const string StartPayOrderLogPay = "Payments/LogPay/StartPayOrder";
        public const string StartReserveOrderLogPay = "Payments/LogPay/StartReserveOrder";
        public const string CancelPayOrderLogPay = "Payments/LogPay/CancelPayOrder";
        public const string CompletePayOrderLogPay = "Payments/LogPay/CompletePayOrder";
        public const string CompleteReservationOrderLogPay = "Payments/LogPay/CompleteReservationOrder";
        public const string ConfirmReservationPaymentLogPay = "Payments/LogPay/ConfirmReservationPayment";

        /// <summary>
        /// Provider-neutral payment routes under the singular Payment/ prefix. The two registration
        /// values here also end in Paymethod with a lower-case m.
        /// </summary>
        public const string CommonPayOrder = "Payment/PayOrder";
        public const string CommonReserveOrder = "Payment/ReserveOrder";
        public const string CommonStartRegistration = "Payment/StartRegisterPaymethod";
        public const string CommonPayMethodCompleteRegistration = "Payment/CompleteRegisterPaymethod";
        public const string LogPayCreditCardStartRegistration = "Payments/LogPay/CreditCardStartRegistration";
        public const string LogPayCreditCardCompleteRegistration = "Payments/LogPay/CreditCardCompleteRegistration";
        public const string LogPayPrepaidCreditQuery = "Payments/LogPay/PrepaidCreditQuery";
        public const string LogPayPrepaidStartRegistration = "Payments/LogPay/PrepaidStartRegistration";
        public const string LogPayPrepaidCompleteRegistration = "Payments/LogPay/PrepaidCompleteRegistration";
        public const string LogPayPrepaidTopUp = "Payments/LogPay/PrepaidTopUp";
        public const string LogPayStartPayMethodRegistration = "Payments/LogPay/StartPayMethodRegistration";
        public const string LogPayCompletePayMethodRegistration = "Payments/LogPay/CompletePayMethodRegistration";
        public const string LogPayConfirmReservation = "Payments/LogPay/ConfirmReservation";

        /// <summary>
        /// Routes under another provider segment of Payments/. The two token paths differ only by
        /// the FullAccount prefix.
        /// </summary>
        public const string ClientToken = "Payments/Braintree/ClientToken";
        public const string FullAccountClientToken = "Payments/Braintree/FullAccountClientToken";
        public const string RegisterPayMethodBraintree = "Payments/Braintree/RegisterPayMethod";
        public const string PayOrderBraintree = "Payments/Braintree/PayOrder";

        public const string PaymentStartPayOrder = "Payment/StartPayOrder";
        public const string PaymentCompletePayOrder = "Payment/CompletePayOrder";
        public const string PaymentStartReserveOrder = "Payment/StartReserveOrder";
        public const string PaymentCompleteReservationOrder = "Payment/CompleteReservationOrder";
        public const string PaymentConfirmReservationPayment = "Payment/ConfirmReservationPayment";
        /// <summary>
        /// This is the Payment/ cancel route; the provider-specific cancel route above is a
        /// separate constant with its own value.
        /// </summary>
        public const string CancelPayOrder = "Payment/CancelPayOrder";

        /// <summary>
        /// Four sign-up variants, each its own route; UpgradeAccount's value is "Account/Upgrade".
        /// </summary>
        public const string SignUp = "Account/SignUp";
        public const string UpgradeAccount = "Account/Upgrade";
        public const string SignUpPseudonymous = "Account/SignUpPseudonymous";
        public const string SignUpWithAddress = "Account/SignUpWithAddress";

        /// <summary>
        /// Unlike the other values, these name .json files rather than actions. The Static suffix
        /// sets them apart from Information.LoadCustomerNotifications, which is a different route.
        /// </summary>
        public const string LoadCustomerNotificationsStatic = "CustomerNotifications/CustomerNotification.json";
        public const string ConnectivityCheckStatic = "Connectivity/check.json";

        public const string Supported = "Version/Supported";
        public const string NorraviaSendConfirmMail = "Account/NorraviaSendConfirmMail";

        public const string ForgotPassword = "Account/ForgotPassword";
        public const string ChangePassword = "Account/ChangePassword";

        /// <summary>
        /// RefundOrder maps to RefundSales. The WithKey variant and MassRefundWithKey further down
        /// use Service-prefixed actions in the same first segment.
        /// </summary>
        public const string RefundOrder = "NorraviaVasRefundApi/RefundSales";
        public const string RefundOrderWithKey = "NorraviaVasRefundApi/ServiceRefundSalesWithKey";

        public const string Addresses = "Account/Addresses";
        public const string CreateAddress = "Account/CreateAddress";
        public const string EditAddress = "Account/EditAddress";

        /// <summary>
        /// Tariffication routes; GetRelationProducts further down shares this first segment and is
        /// a different route from ProductSearch.SearchRelationProducts.
        /// </summary>
        public const string ConnectionWithProducts = "TravelEnquiryTariffication/ConnectionsWithProductsByInfoResult";
        public const string GetProductsByZones = "TravelEnquiryTariffication/GetProductsByZones";

        public const string CiboAnalyseTrip = "Cibo/AnalyseTrip";
        public const string LegalContent = "Legal/GetContent";
        public const string LegalInfo = "Legal/GetInfo";

        public const string ResendActivationEmail = "Account/ResendActivationEmail";

        public const string GetRelationProducts = "TravelEnquiryTariffication/GetRelationProducts";

        public const string IsAuthroized = "Account/IsAuthroized";

        public const string RightOfAccessDownloadZip = "Gdpr/RightOfAccessDownloadZip";

        public const string DeleteCustomerToken = "Account/ServiceDeleteCustomerTokenData";

        /// <summary>
        /// A single segment with no action part, unlike every other value in this class.
        /// </summary>
        public const string AssetsPath = "Assets";

        public const string MassRefundWithKey = "NorraviaVasRefundApi/ServiceMassRefundSalesWithKey";

        /// <summary>
        /// Information routes all share this first segment; Time and MinimumVersion map to actions
        /// with a Get prefix.
        /// </summary>
        public class Information
        {
            public const string TariffPointsUpdateDate = "Information/TariffPointsUpdateDate";
            public const string IsAlive = "Information/IsAlive";
            public const string IsDatabaseAlive = "Information/IsDatabaseAlive";
            public const string LoadCustomerNotifications = "Information/LoadCustomerNotifications";
            public const string FeatureFlags = "Information/FeatureFlags";
            public const string Time = "Information/GetServerTime";

            public const string StaticSearchTariffPoints = "Information/StaticSearchTariffPoints";
            public const string MinimumVersion = "Information/GetMinimumVersion";
        }

        /// <summary>
        /// Service routes, reached fully qualified as in the API-key delete call. GetOrders,
        /// SendInvoice and DeleteCustomer repeat names from the outer class with different values.
        /// </summary>
        public class Service
        {
            public const string GetOrders = "Service/GetOrders";
            public const string HealthCheck = "Service/HealthCheck";
            public const string WebServicePerformanceGraph = "Service/WebServicePerformanceGraph";
            public const string PurchaseStatistics = "Service/PurchaseStatistics";
            public const string SendInvoice = "Service/SendInvoice";
            public const string SendRefundInvoice = "Service/SendRefundInvoice";
            public const string AddCustomerNotifications = "Service/AddCustomerNotifications";
            public const string CreateEmptyCustomerNotificationsFile = "Service/CreateEmptyCustomerNotificationsFile";
            public const string DeleteCustomer = "Service/DeleteCustomer";
            public const string RemoveCustomerNotification = "Service/RemoveCustomerNotification";
        }

        /// <summary>
        /// Product search routes mostly come in pairs where the Anonymous value adds that suffix.
        /// SearchFlatProducts already points at the Anonymous route, while FlatProducts is the
        /// plain one.
        /// </summary>
        public class ProductSearch
        {
            public const string SearchFilteredProducts = "ProductSearch/FilteredProducts";
            public const string SearchFilteredProductsAnonymous = "ProductSearch/FilteredProductsAnonymous";
            public const string SearchFilteredProductsBundled = "ProductSearch/FilteredProductsBundled";
            public const string SearchFilteredProductsBundledAnonymous = "ProductSearch/FilteredProductsBundledAnonymous";
            public const string ProductsWithoutPrices = "ProductSearch/ProductsWithoutPrices";
            public const string ProductsWithoutPricesAnonymous = "ProductSearch/ProductsWithoutPricesAnonymous";
            public const string SearchFlatProducts = "ProductSearch/FlatProductsAnonymous";
            public const string SearchRelationProducts = "ProductSearch/RelationProducts";
            public const string SearchRelationProductsAnonymous = "ProductSearch/RelationProductsAnonymous";
            public const string SearchRelationProductsBundled = "ProductSearch/RelationProductsBundled";
            public const string SearchRelationProductsBundledAnonymous = "ProductSearch/RelationProductsBundledAnonymous";
            public const string TariffPoints = "ProductSearch/TariffPoints";
            public const string GetAllZoneTariffPoints = "ProductSearch/GetAllZoneTariffPoints";
            public const string FlatProducts = "ProductSearch/FlatProducts";
            /// <summary>
            /// Both values carry a Get prefix that their names drop.
            /// </summary>
            public const string FlatProductsWithPV = "ProductSearch/GetFlatProductsWithPV";
            public const string FlatProductsWithPVAnonymous = "ProductSearch/GetFlatProductsWithPVAnonymous";
        }
    }
}
