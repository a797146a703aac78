using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.LogPay;

namespace Ralranor.App.Module.Payment
{
    /// <summary>
    /// Builds LogPay parameters for each pay method kind, from the same creation parameters.
    /// </summary>
    public interface ILogPayPayMethodParameterCreator
    {
        PayMethodParameters CreateCreditCardWebViewParameter(IPayMethodCreationParameters creationParameters);

        PayMethodParameters CreateAmazonPayParameter(IPayMethodCreationParameters creationParameters);

        PayMethodParameters CreateSepaWebViewParameter(IPayMethodCreationParameters creationParameters);

        /// <summary>
        /// Gets the sepaStartRegistration request.
        /// This does not create a new request. It just converts the <see cref="LogPaySepaStartRegistrationRequest" />.
        /// </summary>
        LogPayStartPayMethodRegistrationRequest GetSepaStartRegistrationModel(LogPaySepaStartRegistrationRequest request);

        /// <summary>
        /// Parameters for registering a prepaid pay method.
        /// </summary>
        PayMethodParameters CreatePrePaidParameter(IPayMethodCreationParameters creationParameters);
    }
}
