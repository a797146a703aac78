using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.LogPay;

namespace Ralranor.App.Module.Payment.LogPay
{
    /// <summary>
    /// LogPay as a pay method provider of the shop; the app registers it under this interface.
    /// </summary>
    public interface ILogPayPaymentProvider : IPaymentProvider
    {
        LogPayStartPayMethodRegistrationRequest GetSepaStartRegistrationModel(LogPaySepaStartRegistrationRequest request);
    }
}
