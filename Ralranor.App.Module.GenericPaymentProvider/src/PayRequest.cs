/*
 * Gathers the inputs for a payment call into one settable object: authentication, pay method,
 * order, command, cancellation and ticket-creation flags.
 */
namespace Ralranor.App.Module.GenericPaymentProvider
{
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Module.Ticketing.Contracts;
    using Ralranor.App.Module.Ticketing.Contracts.Products;
    using Ralranor.App.Module.VasWebApi.Contracts.Payment;
    using Ralranor.App.Module.VasWebApi.WebApi;
    using System.Threading;

    public class PayRequest
    {
        public IAuthentication Auth { get; set; }
        public IWebApiPayMethod PayMethod { get; set; }
        public Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order Order { get; set; } = null;
        public ICommand Cmd { get; set; }
        public bool MultipleProducts { get; set; } = false;
        public bool DoNotCreateTicketOnPurchase { get; set; }
        /// <summary>
        /// The default token can never be cancelled, so a caller that leaves it unset gets an
        /// operation that cannot be interrupted.
        /// </summary>
        public CancellationToken Ct { get; set; } = new CancellationToken();
        public string ThirdPartyPaymentData { get; set; }
        public IEntitlementReference ReferenceData { get; set; } = null;
        public EndpointStatistics EndpointStatistic { get; set; }
        public bool CancelImmediately { get; set; }
    }

    /// <summary>
    /// Adds no members, so a reservation carries exactly the payment fields and can be passed
    /// wherever a PayRequest is expected.
    /// </summary>
    public class ReserveRequest : PayRequest { }
}
