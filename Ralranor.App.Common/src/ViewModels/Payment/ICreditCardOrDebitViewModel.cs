namespace Ralranor.App.Common.ViewModels.Payment
{
    /// <summary>
    /// Registers a credit or debit card.
    /// </summary>
    public interface ICreditCardOrDebitViewModel : IBaseRegisterPaymethodViewModel
    {
    }
}
