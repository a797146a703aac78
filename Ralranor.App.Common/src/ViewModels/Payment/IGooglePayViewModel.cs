namespace Ralranor.App.Common.ViewModels.Payment
{
    using Ralranor.App.Core.Menus;

    /// <summary>
    /// Registers Google Pay as a pay method.
    /// </summary>
    public interface IGooglePayViewModel : IMenuViewModel, IPayMethodRegistrationViewModel
    {
    }
}
