/*
 * Result of a guest-checkout pay-method registration, built only through two static factories: an
 * error result carries no registration info, and a successful one carries NoError with the info.
 */
namespace Ralranor.App.Module.Payment
{
    public class GuestCheckOutPayMethodResult : IGuestCheckOutPayMethodResult
    {
        /// <summary>
        /// The parameter named success is stored as the Error value, so callers check Error against
        /// NoError.
        /// </summary>
        private GuestCheckOutPayMethodResult(GuestCheckOutError success, IGuestCheckoutRegisterPayMethodInfo payMethodInfo)
        {
            Error = success;
            RegisterPayMethodInfo = payMethodInfo;
        }

        public static GuestCheckOutPayMethodResult CreateError(GuestCheckOutError error)
        {
            return new GuestCheckOutPayMethodResult(error, null);
        }
        public static GuestCheckOutPayMethodResult Create(IGuestCheckoutRegisterPayMethodInfo payMethodInfo)
        {
            return new GuestCheckOutPayMethodResult(GuestCheckOutError.NoError, payMethodInfo);
        }

     

        public GuestCheckOutError Error { get; set; }
        public IGuestCheckoutRegisterPayMethodInfo RegisterPayMethodInfo { get; set; }
    }
}
