/*
 * Checks brand rules in isolation. A subclass opens up the ticket history service's protected type
 * mapping and date validator. The pay methods strategy runs against DispatchProxy interfaces
 * backed by Stub, whose members answer through functions keyed by member name. The history test
 * covers how a ticket's code and status decide its place in the history, and the theory covers
 * which pay methods a rider's age and pseudonymity leave.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Dordalio.Services;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.Strategy;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Valravel.Utilities;
using Xunit;

namespace Ralranor.Tests.Dordalio
{
    /// <summary>
    /// The brand's own rules for its ticket history and the pay methods it offers.
    /// </summary>
    public class DordalioRulesTests
    {
        /// <summary>
        /// Keys are runtime member names, so a property getter is "get_" plus the property name;
        /// more answers can be added to the same Stub later, as the session below shows.
        /// </summary>
        private static T Make<T>(string member, Func<object[], object> answer)
        {
            var proxy = DispatchProxy.Create<T, Stub>();
            ((Stub)(object)proxy).Answers[member] = answer;
            return proxy;
        }

        private sealed class HistoryService : DordalioTicketHistoryService
        {
            /// <summary>
            /// Passes null for all seven constructor arguments; the test reaches only the type
            /// mapping and the validator.
            /// </summary>
            public HistoryService() : base(null, null, null, null, null, null, null) { }
            public WalletItemType TypeOf(CommonLayoutData layoutData) => GetWalletItemType(layoutData);
            public bool HasValidDates(CommonLayoutData layoutData) => _walletItemValidator.HasValidDates(layoutData);
        }

        // An "NRWE" ticket is a Cibo trip: it is kept apart in the history, and its missing purchase
        // date is its validity start; a ticket whose issue is still pending stays out of the history.
        [Fact]
        public void History_KeepsCiboTripsApartAndPendingTicketsOut()
        {
            var history = new HistoryService();
            var from = new DateTime(2024, 3, 1, 8, 0, 0);
            // A two-hour ticket that carries the code for this kind of trip and has no purchase
            // date.
            var trip = new CommonLayoutData { Pv = "NRWE", ValidFrom = from, ValidTo = from.AddHours(2) };

            Assert.Equal(WalletItemType.CIBO, history.TypeOf(trip));
            // Any other code falls back to DEFAULT.
            Assert.Equal(WalletItemType.DEFAULT, history.TypeOf(new CommonLayoutData { Pv = "NRWP" }));
            // The validator fills the missing purchase date from ValidFrom as it checks, and the
            // next assertion reads that date.
            Assert.True(history.HasValidDates(trip));
            Assert.Equal(from, trip.PurchaseDate);

            var ticket = new CommonLayoutData { ValidFrom = from, ValidTo = from.AddDays(1), PurchaseDate = from };
            var helper = new ValravelTicketItemHelper();
            // With the same dates, a Created ticket is shown, and a Delayed one, whose issue is
            // pending, is left out.
            Assert.True(helper.ShowAsWalletHistoryItem(new WalletItem(from, ticket) { TicketStatus = TicketStatus.Created }));
            Assert.False(helper.ShowAsWalletHistoryItem(new WalletItem(from, ticket) { TicketStatus = TicketStatus.Delayed }));
        }

        // A rider known to be under 18 may pay only with the school card; a pseudonymous rider gets
        // neither the prepaid coin nor the school card; everyone else gets the whole list.
        [Theory]
        [InlineData(16, false, new[] { PayMethodType.WtaSchoolCard })]
        [InlineData(30, false, new[] { PayMethodType.Sepa, PayMethodType.LOGPAY_CREDIT_CARD, PayMethodType.EPS, PayMethodType.SepaSecure, PayMethodType.PayPal, PayMethodType.VasInvoice, PayMethodType.VasCoin, PayMethodType.WtaSchoolCard })]
        [InlineData(16, true, new[] { PayMethodType.Sepa, PayMethodType.LOGPAY_CREDIT_CARD, PayMethodType.EPS, PayMethodType.SepaSecure, PayMethodType.PayPal, PayMethodType.VasInvoice })]
        public async Task PayMethods_DependOnTheRidersAgeAndIdentity(int age, bool pseudonymous, PayMethodType[] expected)
        {
            var now = new DateTime(2024, 6, 1);
            // The birth date is age years and one day before now, so the rider is just past that
            // birthday: 16 gives a rider of 16 years and a day, still under 18.
            var user = new User { BirthDate = now.AddYears(-age).AddDays(-1) };
            var session = Make<ISession>("get_User", _ => user);
            ((Stub)(object)session).Answers["get_IsPseudonymous"] = _ => pseudonymous;
            var ticketing = Make<ITicketingService>("get_Session", _ => session);
            // Resolve returns the ticketing proxy whatever is asked for, and its Session getter
            // returns the session above.
            var strategy = new DordalioPayMethodsStrategy(Make<IAppContext>("Resolve", _ => ticketing),
                DispatchProxy.Create<ILogPayPaymentProvider, Stub>(), DispatchProxy.Create<IBraintreePaymentProvider, Stub>(),
                DispatchProxy.Create<IVASInvoicePaymentProvider, Stub>(), Make<ITimeService>("get_CurrentServerTime", _ => now),
                new DordalioFeatureFlags { HasPrepaid = true, HasPayPal = true }, null);

            var offered = await strategy.GetAvailablePayMethodTypesAndModesForPayment();

            // Assert.Equal compares the sequences in order, so the strategy's order is part of the
            // rule; a pseudonymous 16-year-old gets the full list minus two entries, so the age
            // rule gives way to pseudonymity.
            Assert.Equal(expected, offered.Select(mapping => mapping.PayMethodType));
        }
    }
}
