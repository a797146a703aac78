using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Shop;
using Ralranor.App.Module.Ticketing.Contracts.User;
using ModuleContractCommon = Ralranor.App.Module.Ticketing.Contracts.Common;
using ModuleContractPayment = Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods
{
    /// <summary>
    /// Prepaid credit balance and top-up operations. Errors are returned as values, and
    /// authentication is optional.
    /// </summary>
    public interface IPayMethodsPrepaidStrategy
    {
        /// <summary>
        /// Prform a prepaidCreditQuery
        /// </summary>
        /// <param name="payMethod">PayMethod</param>
        /// <returns>Task of a tuple of <see cref="IPrepaidCredit"/> and a <see cref="ModuleContractCommon.CommonError"/></returns>
        Task<(IPrepaidCredit, ModuleContractCommon.CommonError)> PrepaidCreditQuery(IPayMethod payMethod, VasWebApi.WebApi.IAuthentication auth = null);

        /// <summary>
        /// TopUpPrepaid
        /// </summary>
        Task<Payment.TopUpError?> TopUpPrepaid(ITopUpParameters parameters, VasWebApi.WebApi.IAuthentication auth = null);
    }
}
