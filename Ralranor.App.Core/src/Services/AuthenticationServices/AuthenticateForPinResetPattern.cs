/*
 * Asynchronous delegate with no parameters that yields a boolean.
 */
using System.Threading.Tasks;

namespace Ralranor.App.Core.Services.AuthenticationServices
{
    public delegate Task<bool> AuthenticateForPinReset();
}
