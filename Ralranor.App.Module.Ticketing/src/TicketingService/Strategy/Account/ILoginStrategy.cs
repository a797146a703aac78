using System.Threading.Tasks;
using ModuleContractUser = Ralranor.App.Module.Ticketing.Contracts.User;
using ModuleContractAccount = Ralranor.App.Module.VasWebApi.Models.Account;
using ModuleContractCommon = Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account
{
    /// <summary>
    /// Login, sign-up and guest-to-full account upgrade. Results come back as tuples of outcome and
    /// nullable error values instead of exceptions.
    /// </summary>
    public interface ILoginStrategy
    {
        /// <summary>
        /// Performs a login.
        /// </summary>
        /// <param name="credentials">The username/password to login.</param>
        /// <param name="isAppClipUpgrade">Login process initiated from AppClip</param>
        /// <returns>Returns the Login result.</returns>
        Task<(ISession, LoginError?, CommonError?)> Login(ICredentials credentials, bool isAppClipUpgrade = false);

        /// <summary>
        /// Performs a SignUp to create an account
        /// </summary>
        /// <param name="signupInformation">Information about the new user</param>
        /// <param name="skipDoubleOptIn">Force or supress double-opt-in process</param>
        /// <returns>Potential errors</returns>
        Task<(CommonError?, SignUpError?, string)> SignUp(ISignupInformation signupInformation, bool skipDoubleOptIn = false);

        /// <summary>
        /// Upgrade guest account to full account
        /// </summary>
        /// <param name="signupInformation">Information about user to upgrade</param>
        /// <returns>Potential error</returns>
        Task<(CommonError?, SignUpError?, string)> UpgradeAccount(ISignupInformation signupInformation);
    }
}
