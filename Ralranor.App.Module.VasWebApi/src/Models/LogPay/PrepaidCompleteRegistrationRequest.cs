namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// Adds the prepaid fields to the basic completion request.
    /// </summary>
    public class PrepaidCompleteRegistrationRequest : LogPayCompleteRegistrationRequest
    {
        /// <summary>
        /// TOE - use this instead of the Mifare card UID. The server will fix
        /// TOE book keeping and answer to this request.
        /// </summary>
        public string Holder { get; set; }
        
        /// <summary>
        /// Data needed to update the device, if registration is finished successfully.
        /// </summary>
        public string RegistrationToken { get; set; }
    }
}
