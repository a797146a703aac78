using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;

namespace Ralranor.App.Module.Ticketing.Strategy
{
    /// <summary>
    /// The login strategy as CommonLoginStrategy and its subclasses offer it: results without
    /// nullable errors, where NoError means no error.
    /// </summary>
    public interface ICommonLoginStrategy
    {
        Task<(ISession session, LoginError loginError, CommonError commonError)> Login(ICredentials credentials, bool isAppClipUpgrade = false);

        Task<(CommonError commonError, SignUpError signUpError, string description)> SignUp(ISignupInformation signupInformation, bool skipDoubleOptIn);

        Task<(CommonError commonError, SignUpError signUpError, string description)> UpgradeAccount(ISignupInformation signupInformation);
    }
}
