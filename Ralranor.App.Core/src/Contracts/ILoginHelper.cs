namespace Ralranor.App.Core.Contracts
{
    using System;
    using System.Threading.Tasks;
    using Ralranor.App.Core.Architecture;

    /// <summary>
    /// Login helper.
    /// </summary>
    public interface ILoginHelper
    {
        /// <summary>
        /// Gets the login view model
        /// </summary>
        /// <param name="loginAction">Action executed after login.</param>
        /// <param name="mailAddress">Mail address.</param>
        IViewModel GetLoginViewModel(Func<Task> loginAction, string mailAddress = "");

        /// <summary>
        /// Ensures the user is logged in
        /// </summary>
        Task<(bool loggedIn, bool verified)> EnsureLogin();
    }
}
