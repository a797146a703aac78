/*
 * Contract for an object that exposes an access control configuration, read-only.
 */
namespace Ralranor.App.Core.Services.AuthenticationServices
{
    public interface IAccessControlConfigProvider
    {
        AccessControlConfig AccessControlConfig { get; }
    }
}
