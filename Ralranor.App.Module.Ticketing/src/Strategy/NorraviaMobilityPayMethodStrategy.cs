/*
 * Offers a single pay method mapping, the NORRAVIAMobility type in NORRAVIATicket mode backed by
 * the LogPay provider. Creation delegates to the payment query, so both queries return the same
 * one-entry list.
 */
namespace Ralranor.App.Module.Ticketing.Strategy
{
    using Ralranor.App.Module.Payment.LogPay;
    using Ralranor.App.Module.Ticketing.Contracts.Payment;
    using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class NorraviaMobilityPayMethodStrategy : CommonPayMethodsStrategy
    {
        private readonly ILogPayPaymentProvider _logPayPaymentProvider;

        /// <summary>
        /// Passes null as the base class's first argument and the LogPay provider as its second. A
        /// reference to the provider is kept here for building the mapping.
        /// </summary>
        public NorraviaMobilityPayMethodStrategy(
            ILogPayPaymentProvider logPayPaymentProvider) : base(null, logPayPaymentProvider)
        {
            _logPayPaymentProvider = logPayPaymentProvider;
        }

        public override Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForPayment()
        {
            var ret = new List<PayMethodMapping>
            {
               new PayMethodMapping(PayMethodType.NORRAVIAMobility, PayMethodMode.NORRAVIATicket, _logPayPaymentProvider),
            };
            return Task.FromResult(ret.AsEnumerable());
        }

        public override Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForCreation()
        {
            return this.GetAvailablePayMethodTypesAndModesForPayment();
        }
    }
}
