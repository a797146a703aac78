/*
 * Contract for a password recovery screen; Setup takes the success text and an optional email,
 * which SetEmailAddress can also set.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Menus;

    public interface IForgotPasswordViewModel : IMenuViewModel
    {
        void Setup(string successfulText, string? userEmailAddress = null);

        void SetEmailAddress(string emailAdress);
    }
}
