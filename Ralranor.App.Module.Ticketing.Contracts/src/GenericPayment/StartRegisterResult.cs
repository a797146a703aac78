namespace Ralranor.App.Module.Ticketing.Contracts.GenericPayment
{
    /// <summary>
    /// See the different documentation for the action/method that returned this object for a more detail information:
    /// StartSepaRegistration
    /// CompleteCreditCardRegistration
    /// </summary>
    public class StartRegisterResult
    {
        /// <summary>
        /// ULR where the user should be redirected to complete the registration (currently XACT specific)
        /// </summary>
        public string RedirectUrl { get; set; }
        /// <summary>
        /// LogPayCustomerId (currently Logpay (Sepa) only)
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// Iframe html code to complete the registration 
        /// </summary>
        public string HtmlCode { get; set; }
        /// <summary>
        /// Just store this value on the client, this is needed for the later call to completeRegistration!
        /// </summary>
        public string PayMethodId { get; set; }
    }
}
