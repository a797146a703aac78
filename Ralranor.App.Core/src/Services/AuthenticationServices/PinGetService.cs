/*
 * Delegate type that asynchronously returns a PIN authentication view model for a PIN length and
 * current PIN.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Services.AuthenticationServices
{
  public delegate Task<IPinAuthenticationViewModel> CreatePinAuthenticationVm(int pinLength, string currentPin);
}
