namespace Ralranor.App.Module.VasWebApi
{
    /// <summary>
    /// Kompatibel zum Server, aber erweiterbar (z.B, HTTP)
    /// </summary>
    public enum VasWebApiErrorCodeType
    {
        // MODULE WebApi
        // Unknown muss 0 sein, da der JSON-Deserializer einen Integer auf diesen Eintrag setzt,
        // wenn der Error von einer MVC5-basierenden API nicht deserialisiert werden kann.
        Unknown,
        /// <summary>
        /// Order matters: these values are sent as numbers, so insert new entries only at the end.
        /// </summary>
        Unexpected,
        Account,
        CustomerData,
        Login,
        SignUp,
        Address,
        SendConfirmMail,
        ForgotPassword,
        GetPayMethods,
        HidePayMethods,
        Information,
        PaymentController,
        Payment,
        ProductSearch,
        RefundSales,
        Authorization,
        CommonPayment,
        Shop,
        Gdpr,
        LogPay,
        Braintree,
        Service,
        Settings,
        Wallet,
        CheckinResult,
        Assistant,
        SecurityReason, Signup,
        Customer
    }

    public static class VasWebApiErrorConst
    {
        /// <summary>
        /// Error code the server uses for an account that is not active.
        /// </summary>
        public const int AccountNotActiveErrorCode = 5;
    }
}
