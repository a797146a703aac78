namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// The interface ISignupInformation summarizes all required user data which must be informed by end user.
    /// The user profile gets summarized in interface IUser. The interface ICredentials provides all data required to login the user.
    /// </summary>
    public interface ISignupInformation : IUser, ICredentials
    {
        /// <summary>
        /// Optional code linking the signup to existing data.
        /// </summary>
        string RegistrationCode { get; set; }
    }
}
