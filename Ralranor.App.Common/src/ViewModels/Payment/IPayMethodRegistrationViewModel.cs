/*
 * Contract for a payment method registration screen that is linked to an IPayMethodsViewModel and
 * reports success. It also declares the enums of payment method types and registration logos.
 */
namespace Ralranor.App.Common.ViewModels.Payment
{
    using Ralranor.App.Common.ViewModels.Settings;
    using Ralranor.App.Core.Architecture;

    public interface IPayMethodRegistrationViewModel : IViewModel
    {
        IPayMethodsViewModel PayMethodsVm { get; set; }

        bool RegistrationSuccessful { get; }
    }

    public enum RegisterPayMethodType
    {
        CreditCard,
        ApplePay,
        GooglePay,
        PayPal,
        Sepa,
        Prepaid,
        CreditCardOrDebit,
        ExternalSepa,
        ExternalCreditCard,
        AmazonPay,
        Klarna,
    }

    /// <summary>
    /// None is 0, so it is the default value for a field of this type.
    /// </summary>
    public enum RegisterPayMethodLogo
    {
        None,
        LogPay,
        Concardis,
    }
}
