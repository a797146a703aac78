namespace Ralranor.App.Common.ViewModels.Payment
{
    /// <summary>
    /// Registers a credit card through the provider's web form.
    /// </summary>
    public interface ICreditCardWebRegistrationViewModel : IBaseRegisterPaymethodViewModel
    {
    }
}
