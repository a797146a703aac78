/*
 * Delegate type that asynchronously returns a PIN setup view model for a PIN length and change
 * flag.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Services.AuthenticationServices
{
  public delegate Task<IPinSetupViewModel> CreatePinSetupVm(int pinLength, bool changePin);
}
