/*
 * Defines the contract a payment provider implements and the model it receives when charging. A
 * provider names itself through Identifier, registers pay methods from PayMethodParameters, and
 * charges or reserves through Pay and Reserve. Both of those take an IPaymentProviderPayModel and
 * return an IPayResult. The model bundles the stored pay method, the order, authentication,
 * cancellation token, redirect URLs and flags for a single payment call.
 */
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment
{
    public interface IPaymentProvider
    {
        PaymentProviderIdentifier Identifier { get; }

        /// <summary>
        /// Registers a new pay method.
        /// </summary>
        /// <param name="parameters">The parameters for some PaymentProviders. See sample classes</param>
        Task<IRegisterPayMethodResult> RegisterPayMethod(
            PayMethodParameters parameters, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// Pay and Reserve share one model type and take no separate token; cancellation comes
        /// through the model's Ct.
        /// </summary>
        Task<IPayResult> Pay(IPaymentProviderPayModel payModel);

        Task<IPayResult> Reserve(IPaymentProviderPayModel payModel);
    }

    public interface IPaymentProviderPayModel
    {
        IWebApiPayMethod PayMethod { get; set; }

        Order Order { get; set; }

        bool MultipleProducts { get; set; }

        bool DoNotCreateTicketOnPurchase { get; set; }

        IAuthentication Auth { get; set; }

        CancellationToken Ct { get; set; }

        object PaymentData { get; set; }

        IEntitlementReference ReferenceData { get; set; }

        EndpointStatistics EndpointStatistic { get; set; }

        /// <summary>
        /// Read-only, unlike EndpointStatistic above, so callers cannot assign it through this
        /// interface.
        /// </summary>
        VasWebApi.Models.Shop.EndpointStatistic WebApiEndpointStatistics { get; }

        bool CompletePayOrder { get; set; }

        string PayId { get; set; }

        string SuccessUrl { get; set; }

        string CancelUrl { get; set; }

        string FailUrl { get; set; }

        string Cres { get; set; }

        bool CancelImmediately { get; set; }
        bool SendInvoice { get; set; }
    }

}
