/*
 * Checks that UserService.SaveAddress edits an existing address instead of creating a new one.
 * This holds when the saved address carries the id of one the signed-in user already has, even
 * when its address type differs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Xunit;

namespace Ralranor.Tests.Common.Services
{
    public class UserServiceTests
    {
        // Change the billing address. The address screen's address is an invoice address;
        // saved again with the id it was created with, it is edited, not created a second time.
        [Fact]
        public async Task SaveAddress_EditsTheBillingAddressItWasCreatedAs()
        {
            var host = new StubApp();
            // The user's only address, stored as a billing address with id A1.
            var billing = new Address { Id = "A1", AddressType = AddressType.BillingAddress, Firstname = "Ada", City = "Norravia" };
            var user = new User { Addresses = new ReadOnlyCollection<IAddress>(new List<IAddress> { billing }) };
            host.Stub<ITicketingServiceApp>().Answers["get_Session"] = _ => new Session { User = user };
            // EditAddress answers success with the address it was given, so the save completes.
            host.Stub<ITicketingServiceApp>().Answers["EditAddress"] = args =>
                Task.FromResult<IResult<IAddress, EditAddressError>>(TicketingServiceResult<IAddress, EditAddressError>.CreateSuccess((IAddress)args[0]));
            // Every dependency is a stub from the same host, except one constructor argument
            // passed as null.
            var service = new UserService(host, (IPresenter)host.Stub(typeof(IPresenter)), (IResourcesCacheService)host.Stub(typeof(IResourcesCacheService)),
                new UserServiceConfig(), (IVasWebApi)host.Stub(typeof(IVasWebApi)), null, host.GetService<ITicketingServiceApp>());

            // Same id A1, typed Invoice as the address screen sends it, with a changed city.
            await service.SaveAddress(new Address { Id = "A1", AddressType = AddressType.Invoice, Firstname = "Ada", City = "Norravia City" });

            // Calls records each invoked member by name, so both the edit and the absence of a
            // create can be checked.
            Assert.Contains(host.Stub<ITicketingServiceApp>().Calls, c => c.Name == "EditAddress");
            Assert.DoesNotContain(host.Stub<ITicketingServiceApp>().Calls, c => c.Name == "CreateAddress");
        }
    }
}
