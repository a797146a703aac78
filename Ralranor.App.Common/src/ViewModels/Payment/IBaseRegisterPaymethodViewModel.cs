namespace Ralranor.App.Common.ViewModels.Payment
{
    using Ralranor.App.Core.Menus;

    /// <summary>
    /// A pay method registration screen built from the shared form of input items.
    /// </summary>
    public interface IBaseRegisterPaymethodViewModel : IMenuViewModel, IPayMethodRegistrationViewModel
    {
    }
}
