/*
 * Checks how addresses move between the ticketing service, the web API models and the user model.
 * Each collaborator here is a DispatchProxy over Stub. A test sets its answers per member name and
 * reads back what was sent, so it scripts only the calls it needs. One test drives
 * TicketingService.CreateAddress against such a proxy, one round-trips an address kind through
 * both converters, and one checks how User equality handles a missing address list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.TicketingService;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.TariffPoints;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Xunit;
using AddressTypes = Ralranor.App.Module.VasWebApi.Models.Account.AddressTypes;
using WebAddress = Ralranor.App.Module.VasWebApi.Models.Account.Address;

namespace Ralranor.Tests.Ticketing
{
    public class AddressTests
    {
        /// <summary>
        /// Builds a proxy for interface T whose calls go to a Stub. DispatchProxy.Create makes the
        /// proxy derive from Stub, so the cast returns the same object, which is used to set
        /// Answers and read Calls.
        /// </summary>
        private static T Make<T>(out Stub stub)
        {
            var proxy = DispatchProxy.Create<T, Stub>();
            stub = (Stub)(object)proxy;
            return proxy;
        }

        /// <summary>
        /// For collaborators a test never scripts; their stub is dropped.
        /// </summary>
        private static T Make<T>() => Make<T>(out _);

        // A billing address. A complete new address passes the checks (no error) and is sent
        // to the web API, which answers it with its id.
        [Fact]
        public async Task CreateAddress_SendsACompleteAddress_AndAnswersItWithItsId()
        {
            var api = Make<IVasWebApi>(out var webApi);
            // DispatchProxy sees a property read as a call to its getter method, so the
            // Environment property is answered under get_Environment.
            webApi.Answers["get_Environment"] = _ => new VasWebApiEnvironment { TargetSystem = TargetSystem.Dev };
            webApi.Answers["CheckAuthentication"] = _ => true;
            // Echoes the Type and City of the address it was sent (args[0]) next to a fixed id A1.
            // The City assertion below therefore only passes if the address reached the web API
            // with its city intact.
            webApi.Answers["CreateAddress"] = args => Task.FromResult(WebApiResponse<WebAddress, VasWebApiError>.CreateSuccessResponse(
                null, null, "", HttpStatusCode.OK, new WebAddress { Ident = "A1", Type = ((WebAddress)args[0]).Type, City = ((WebAddress)args[0]).City }));
            // Only the web API proxy is scripted; every other dependency is an empty proxy, and
            // the config is a default TicketingServiceConfig.
            var service = new TicketingService(Make<IAppLog>(), api, Make<IKeyValueDatabase>(), Make<ITariffPointsStrategy>(),
                Make<ILoginStrategy>(), Make<ILogoutStrategy>(), Make<ICustomerDataStrategy>(), Make<IPayMethodsBaseStrategy>(),
                Make<IProductService>(), Make<ITimeService>(), Make<IConnectivityChecker>(), new TicketingServiceConfig(), Make<IOrderStrategy>());

            // First name, last name, street, house number, zip and city are all set.
            var created = await service.CreateAddress(new Address
            {
                AddressType = AddressType.BillingAddress, Firstname = "Ada", Lastname = "Lovelace", Street = "Harbour Street", HouseNumber = "12",
                Zip = "12345", City = "Norravia"
            });

            Assert.True(created.Success);
            // The id comes from the Ident the web API answered with.
            Assert.Equal("A1", created.Content.Id);
            Assert.Equal("Norravia", created.Content.City);
        }

        // A signed-in account's addresses go from the web API's session into the app's and back (as
        // every login does): the main address and the billing address keep their kinds.
        [Theory]
        [InlineData(AddressTypes.CustomerMainAddress)]
        [InlineData(AddressTypes.BillingAddressFsv)]
        public void AnAccountsAddress_GoesBackToTheWebApiAsItsOwnKind(AddressTypes type)
        {
            // Converts from the web API model to the app model, then back. The kind given by each
            // InlineData row has to come out unchanged.
            var address = WebApiModelsToTicketingServiceModelsConverter.ConvertAddress(new WebAddress { Ident = "A1", Type = type });
            Assert.Equal(type, TicketingServiceModelsToWebApiModelsConverter.ConvertAddress(address).Type);
        }

        // A user whose login brought no address list is compared, e.g. when the profile checks
        // for changes.
        [Fact]
        public void AUserWithoutAnAddressList_ComparesLikeOneWithNoAddresses()
        {
            // Addresses is left null here, unlike the two users below.
            var none = new User { FirstName = "Ada" };
            var empty = new User { FirstName = "Ada", Addresses = new ReadOnlyCollection<IAddress>(new List<IAddress>()) };
            var one = new User { FirstName = "Ada", Addresses = new ReadOnlyCollection<IAddress>(new List<IAddress> { new Address { Id = "A1" } }) };

            // Equality is checked in both directions, so it has to hold whichever side has the
            // null list. It still has to tell a missing list apart from a list that holds an
            // address.
            Assert.True(none.Equals(empty));
            Assert.True(empty.Equals(none));
            Assert.False(none.Equals(one));
            Assert.False(one.Equals(none));
        }
    }
}
