/*
 * Contract for the registration screen, exposing whether registration succeeded.
 */
namespace Ralranor.App.Common.ViewModels.LoginAndRegistration
{
    using Ralranor.App.Core.Architecture;

    public interface IRegistrationViewModel : IViewModel
    {
        bool IsRegistrationSuccessful { get; }
    }
}
