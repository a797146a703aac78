using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment
{
    /// <summary>
    /// Extra contract for providers that can top up a pay method and report its credit.
    /// </summary>
    public interface IPaymentProviderTopUp
    {
        /// <summary>
        /// Tops up a pay method.
        /// </summary>
        Task<TopUpError> TopUpPayMethod(
            PayMethodTopUpParameters parameters, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// Queries a credit of a pay method.
        /// </summary>
        Task<(CreditQueryResult, CreditQueryError)> CreditQuery(
            string payMethodId, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));
    }
}
