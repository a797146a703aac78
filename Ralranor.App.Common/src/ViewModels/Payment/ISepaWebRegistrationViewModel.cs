namespace Ralranor.App.Common.ViewModels.Payment
{
    /// <summary>
    /// Registers a SEPA account through the provider's web form.
    /// </summary>
    public interface ISepaWebRegistrationViewModel : IBaseRegisterPaymethodViewModel
    {
    }
}
