namespace Ralranor.App.Common.ViewModels.Payment
{
    using Ralranor.App.Core.Menus;

    /// <summary>
    /// Lets the user choose between the PayPal variants and registers the chosen one.
    /// </summary>
    public interface IPayPalViewModel : IMenuViewModel, IPayMethodRegistrationViewModel
    {
    }
}
