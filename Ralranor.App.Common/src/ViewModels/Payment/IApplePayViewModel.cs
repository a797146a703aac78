namespace Ralranor.App.Common.ViewModels.Payment
{
    /// <summary>
    /// Registers Apple Pay as a pay method.
    /// </summary>
    public interface IApplePayViewModel : IPayMethodRegistrationViewModel
    {
    }
}
