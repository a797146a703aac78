/*
 * PIN view model contract holding a settable authentication result and the current PIN, which may
 * be null.
 */
namespace Ralranor.App.Common.ViewModels.PinViewModels
{
    using Ralranor.App.Core.Architecture;

    public interface IPinAuthenticationViewModel : IPinViewModel
    {
        bool AuthenticationResult { get; set; }

        string? CurrentPin { get; set; }
    }
}
