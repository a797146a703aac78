namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Values must match the backend codes, so never renumber them.
    /// </summary>
    public enum PayMethodType
    {
        Visa = 0,
        Master = 1,
        AmericanExpress = 2,
        Jcb = 3,
        DinersClub = 4,
        Sepa = 5,

        /// <summary>
        /// Contains project specific  type derivations
        /// </summary>
        PayPalOneTime = 6, 
        
        PayPalFuturePayments = 7,
        Mno = 8,
        ApplePay = 9,
        GooglePay = 10,
        PayDirect=11,
        Sofort = 12,
        Invoice = 13,
        Prepaid = 14,
        GiroPay = 15,
        ProjectSpecific = 16,
        /// <summary>
        /// Null is a real member, not a missing value.
        /// </summary>
        Null=17,

        /// <summary>
        /// Not yet in else where implemented or supported
        /// </summary>
        CreditCardOrDebit = 18,
        ExternalCreditCard = 19,
        ExternalSepa = 20,
        AmazonPay = 21,
        Klarna = 22,
        Extern = 23,
        Unknown = 24,
        /// <summary>
        /// NotDefined and Unknown are kept apart because both may be returned.
        /// </summary>
        NotDefined = 25,

        PayPal = 100,
        PayPalNewCard = 101,
        PayGiro = 102,
        PayCC = 103,
        PayDirectDebit = 104,
        PayResClientAccount = 105,
        ISEPayCCNewAccount = 106,
        PayWorldLinePos = 107,
        PayPrePaidCards = 108,
        PayTouCardCredit = 109,
        PaySafteyPayGiropaySofortueberweisung = 110,
        AliPayGateway = 111,
        All = 112,
        FcbKKPayment = 113,
        GoogleWallet = 114,
        PayResProvided = 115,
        PayResWithInternalFunds = 116,
        PayResClient = 117,
        HTTPCommunication = 118,
        AuthAmount = 119,
        BraintreeAmex, BraintreeCreditCard, KlarnaPartPayment, KlarnaSlice, NORRAVIAMobility, PrepaidLogpay,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Amex = AmericanExpress, MasterCard = Master, Diners = DinersClub, PayDirekt = PayDirect, Sepalastschrift = Sepa, SofortUeberwesiung = Sofort, RechnungKauf = Invoice, BahnCard = 200, Banktransfer, Boleto, ChipperZahlung, Creditcard, Czech, DebitCard, Discover, EKSPAngemeldet, EkpaVorkasse, EpsOnline, Hintergrundabrechnung, K1L1, MPassMasterCard, Maestro, MyOne, MyOneHfuRecruitment, MyOnegallerieKooperation, PayPalUnregistered, Twint, VisaElectron, WeeklyInvoice, WesternUnion, WillkommenBonus,
        // Names the product dialog (007) asks for to pick the authentication of an activation.
        CURA_PRE_PAYMENT, CURA_CREDIT_CARD,
        // Names the pay method registration screens (007 ViewModels/Payment) use; aliases share the value of the member they name.
        Amazonpay = AmazonPay, CreditCard = Creditcard, PrepaidCard = Prepaid, PrepaidWallet = Prepaid, NfcApplePay = ApplePay, NfcGooglePay = GooglePay, PayPalFuture = PayPalFuturePayments,
        Cash = 400, CreditCardNoThreeDs, ExternalAmazonPay = 403, ExternalCreditCardAndSepa, ExternalCreditCardOnly, ExternalKlarna, ExternalSepaOnly,
        PaypalCvePseudonymization = 411, SEPA_ONLINE_DIRECT_DEBIT, brain,
        // A card registered on LogPay's page and a PayPal account for one-time and future payments, as the brand's strategy (005) offers them.
        CreditCardThreeDs = Visa, LOGPAY_CREDIT_CARD = Visa, PayPalOneTimeAndFuture = PayPal, PaypalAuthentication = PayPal,
        // Names the purchase and payment helpers (007 Payment, PurchaseLogic) use; aliases share the value of the member they name.
        Mastercard = Master, SEPA = Sepa, Paypal = PayPal, PayPalExpress = PayPalOneTime, PayPal_ExpressCheckoutSingePay = PayPalOneTime,
        MobilePhone = Mno, Applepay = ApplePay, Googlepay = GooglePay, Account = Invoice, ExternalSEPA = ExternalSepa,
        ChargeCard = 500, ChargeCardPayDirect, RegisterMastercard, RegisterVisa, RegisterAmex, RegisterCreditCard,
        // Names the brand's pay methods strategy (005) uses; aliases share the value of the member they name.
        VisaCard = Visa, AmexCard = AmericanExpress, DinersCard = DinersClub, JcbCard = Jcb, PayPalAccount = PayPal,
        VasInvoiceRequest = Invoice, AmazonPayAccount = AmazonPay, KlarnaPayment = Klarna, LogPayFund = Prepaid, LogPayBalance = PrepaidLogpay,
        // Names the Dordalio pay methods strategy (038) offers; aliases share the value of the member they name.
        WtaSchoolCard = 600, EPS = EpsOnline, SepaSecure = SEPA_ONLINE_DIRECT_DEBIT, VasInvoice = Invoice, VasCoin = PrepaidLogpay
    }
}
