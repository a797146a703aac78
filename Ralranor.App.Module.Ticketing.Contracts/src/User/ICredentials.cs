namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Credentials can be used to login the user at the ticketing backend.
    /// </summary>
    public interface ICredentials
    {
        /// <summary>
        /// Email is the login name; Password and Token are settable so they can be updated after
        /// login.
        /// </summary>
        string Email { get; }

        string Password { get; set; }

        /// <summary>
        /// Token from a login, used in place of the password afterwards.
        /// </summary>
        string Token { get; set; }
    }
}
