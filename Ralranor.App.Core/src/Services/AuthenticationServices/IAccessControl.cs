/*
 * Access control contract: an asynchronous first-time setup that takes ids for the PIN and
 * fingerprint messages, and an authentication that may be skipped.
 */
using Ralranor.App.Core.Architecture;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Services.AuthenticationServices
{
    public interface IAccessControl
    {
        Task<AccessControlResult> SetupFirstTimeAccessAsync(IUITestAutomationId pinMessageId, IUITestAutomationId fingerPrintMessageId);
        Task<bool> AuthenticateAsync(bool skipAuthentication);
    }
}
