namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// The token must be returned unchanged in PrepaidCompleteRegistrationRequest.
    /// </summary>
    public class PrepaidStartRegistrationResponse : LogPayStartRegistrationResponse
    {
        /// <summary>
        /// Registration token to be sent back with the completion request
        /// </summary>
        public string RegistrationToken { get; set; }
    }
}
