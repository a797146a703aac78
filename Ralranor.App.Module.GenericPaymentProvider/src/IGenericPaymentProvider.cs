using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts.GenericPayment;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.WebApi;
using System.Threading;
using System.Threading.Tasks;

namespace Ralranor.App.Module.GenericPaymentProvider
{
    /// <summary>
    /// Interface to determine whether to use the new generic payment provider as replacement of the ticket provider or not.
    /// </summary>
    public interface IGenericPaymentProvider
    {
        /// <summary>
        /// When true, callers use this provider for payments in place of the ticket provider.
        /// </summary>
        bool UseGenericPaymentProvider { get; set; }

        /// <summary>
        /// Starts the registration process at WebApi for a pay method and obtains a url to redirect the user to.
        /// </summary>
        Task<WebApiResponse<StartRegistrationResponse, VasWebApiError>> StartRegisterPayMethod(StartRegistrationParameter registrationParameter, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// Completes the registration process of a pay method at WebApi.
        /// </summary>
        Task<WebApiResponse<CompleteRegistrationResponse, VasWebApiError>> CompletePayMethodRegistration(CompleteRegistrationParameter registrationParameter, IAuthentication auth = null);

        /// <summary>
        /// Charges the order. Returns null when the pay model has no pay method, and an error
        /// result for a failed service answer.
        /// </summary>
        Task<IPayResult> Pay(IPaymentProviderPayModel payRequest);

        /// <summary>
        /// Reserves the order instead of charging it. Results follow the same rules as Pay.
        /// </summary>
        Task<IPayResult> Reserve(IPaymentProviderPayModel reserveRequest);
    }

}
