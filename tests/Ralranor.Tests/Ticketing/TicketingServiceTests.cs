/*
 * Unit-tests the core TicketingService and the helpers around it, with every dependency replaced
 * by a stub. Stub.Create returns an interface proxy plus a handle. The handle's Answers, keyed by
 * member name with getters as get_ plus the property name, supply results, and its Calls list
 * records each call's name and arguments. NewService wires the web API's Environment getter to a
 * shared environment object before construction, since the service takes its background system
 * from that target. Tests then watch the service change the target. The static tests cover
 * converters, date trimming, stop id comparison and traveller completeness.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.TicketingService;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Purchase;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.TariffPoints;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using LoginData = Ralranor.App.Module.VasWebApi.Models.Account.LoginData;
using Customer = Ralranor.App.Module.VasWebApi.Models.Account.Customer;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using SignUpPseudonymousResponse = Ralranor.App.Module.VasWebApi.Models.Account.SignUpPseudonymousResponse;
using Ralranor.App.Module.VasWebApi.WebApi;
using Xunit;
using Traveller = Ralranor.App.Module.Ticketing.NewProductParameter.Traveller;
using TravellerParameter = Ralranor.App.Module.Ticketing.NewProductParameter.TravellerParameter;

namespace Ralranor.Tests.Ticketing
{
    public class TicketingServiceTests
    {
        /// <summary>
        /// A stub for a dependency the test neither configures nor inspects; its handle is
        /// discarded.
        /// </summary>
        private static T Make<T>() => Stub.Create<T>(out _);

        /// <summary>
        /// Hands back the login strategy's and web API's stub handles and the environment object
        /// the service reads, so tests can set answers and see target changes; the target defaults
        /// to Dev.
        /// </summary>
        private static TicketingService NewService(out Stub login, out VasWebApiEnvironment environment, out Stub webApi, TargetSystem target = TargetSystem.Dev)
        {
            var api = Stub.Create<IVasWebApi>(out webApi);
            var env = environment = new VasWebApiEnvironment { TargetSystem = target };
            webApi.Answers["get_Environment"] = _ => env;
            return new TicketingService(Make<IAppLog>(), api, Make<IKeyValueDatabase>(), Make<ITariffPointsStrategy>(),
                Stub.Create<ILoginStrategy>(out login), Make<ILogoutStrategy>(), Make<ICustomerDataStrategy>(), Make<IPayMethodsBaseStrategy>(),
                Make<IProductService>(), Make<ITimeService>(), Make<IConnectivityChecker>(), new TicketingServiceConfig(), Make<IOrderStrategy>());
        }

        /// <summary>
        /// Shortcut for tests that only need the login strategy's stub.
        /// </summary>
        private static TicketingService NewService(out Stub login) => NewService(out login, out _, out _);

        // A ride of a bundle is activated although the customer's data can't be fetched: the ticket then carries no names.
        [Fact]
        public async Task CreateEntitlement_WithoutCustomerData_AsksForATicketWithoutNames()
        {
            // The web API stub reports an authenticated session whose customer is empty and
            // accepts the entitlement request, while the customer data strategy fails with a
            // server error.
            var api = Stub.Create<IVasWebApi>(out var webApi);
            webApi.Answers["get_Environment"] = _ => new VasWebApiEnvironment { TargetSystem = TargetSystem.Dev };
            webApi.Answers["CheckAuthentication"] = _ => true;
            webApi.Answers["get_Session"] = _ => new VasWebApiSession { LoginData = new LoginData { Customer = new Customer() } };
            webApi.Answers["CreateEntitlement"] = _ => Task.FromResult(WebApiResponse<EntitlementResponse, VasWebApiError>
                .CreateSuccessResponse(new Uri("http://127.0.0.1/"), null, "{}", HttpStatusCode.OK, new EntitlementResponse()));
            var customers = Stub.Create<ICustomerDataStrategy>(out var customerData);
            customerData.Answers["GetCustomerData"] = _ => Task.FromResult(WebApiResponse<Customer, VasWebApiError>
                .CreateErrorResponse(new Uri("http://127.0.0.1/"), null, HttpStatusCode.InternalServerError));
            var service = new TicketingService(Make<IAppLog>(), api, Make<IKeyValueDatabase>(), Make<ITariffPointsStrategy>(),
                Make<ILoginStrategy>(), Make<ILogoutStrategy>(), customers, Make<IPayMethodsBaseStrategy>(),
                Make<IProductService>(), Make<ITimeService>(), Make<IConnectivityChecker>(), new TicketingServiceConfig(), Make<IOrderStrategy>());
            // The sale is both inside the order and passed on its own as the one to activate.
            var sale = new Sale();

            await service.CreateEntitlement(new Order { Id = "1", Sales = new List<ISale> { sale } }, sale);

            // The entitlement request still goes out; with no customer data, its ticket control
            // value is a single space, the ticket without names.
            var asked = (CreateEntitlementRequestModel)webApi.Calls.Single(c => c.Name == "CreateEntitlement").Args[0];
            Assert.Equal(" ", asked.OnlineTicket.TicketControl.Value);
        }

        /// <summary>
        /// In row order: email and password pass; a token passes even with an empty email and a
        /// blank password; a blank password fails despite an email; an empty token does not count.
        /// Only passing rows reach the strategy, and the others fail with InvalidCredentials.
        /// </summary>
        [Theory]
        [InlineData("a@b", "pw", null, true)]
        [InlineData("", " ", "token", true)]
        [InlineData("a@b", " ", null, false)]
        [InlineData(null, "pw", "", false)]
        public async Task Login_NeedsEmailAndPasswordOrAToken(string email, string password, string token, bool reachesStrategy)
        {
            var service = NewService(out var login);
            // The strategy stub succeeds on every call, so any failure comes from the service's
            // own check.
            login.Answers["Login"] = _ => Task.FromResult<(ISession, LoginError?, CommonError?)>((new Session(), LoginError.NoError, CommonError.NoError));

            var result = await service.Login(new Credentials { Email = email, Password = password, Token = token });

            Assert.Equal(reachesStrategy, result.Success);
            Assert.Equal(reachesStrategy, login.Calls.Any(c => c.Name == "Login"));
            if (!reachesStrategy) Assert.Equal(LoginError.InvalidCredentials, result.SpecificError);
        }

        /// <summary>
        /// The strategy returns no session. Its specific error and its common error are passed on;
        /// when it reports neither, the service falls back to GeneralError.
        /// </summary>
        [Theory]
        [InlineData(LoginError.InvalidCredentials, CommonError.NoError, LoginError.InvalidCredentials, CommonError.NoError)]
        [InlineData(LoginError.NoError, CommonError.ConnectionError, LoginError.NoError, CommonError.ConnectionError)]
        [InlineData(LoginError.NoError, CommonError.NoError, LoginError.NoError, CommonError.GeneralError)]
        public async Task Login_WithoutSession_ReportsTheStrategysErrorFirst(LoginError loginError, CommonError commonError, LoginError expectedSpecific, CommonError expectedCommon)
        {
            var service = NewService(out var login);
            login.Answers["Login"] = _ => Task.FromResult<(ISession, LoginError?, CommonError?)>((null, loginError, commonError));

            var result = await service.Login(new Credentials { Email = "a@b", Password = "pw" });

            Assert.False(result.Success);
            Assert.Equal(expectedSpecific, result.SpecificError);
            Assert.Equal(expectedCommon, result.CommonError);
        }

        // About's developer menu switches the backend to each system it offers.
        [Theory]
        [InlineData(BackgroundSystemType.Abdv, TargetSystem.Dev)]
        [InlineData(BackgroundSystemType.Mockups, TargetSystem.DevLocalMachine)]
        [InlineData(BackgroundSystemType.SpexCar, TargetSystem.Test)]
        public async Task SelectBackgroundSystem_SwitchesTheWebApiToEachSystemTheDeveloperMenuOffers(BackgroundSystemType system, TargetSystem target)
        {
            // The service starts on Prod, so each row shows a change: Abdv goes to Dev, Mockups to
            // the local machine and SpexCar to Test. Both the service's background system and the
            // shared environment are updated.
            var service = NewService(out _, out var environment, out _, TargetSystem.Prod);

            await service.SelectBackgroundSystem(system);

            Assert.Equal((system, target), (service.BackgroundSystemType, environment.TargetSystem));
        }

        [Theory]
        [InlineData(CommonError.NoError, SignUpError.NoError, true)]
        [InlineData(CommonError.NoError, SignUpError.AlreadyExists, false)]
        [InlineData(CommonError.ConnectionError, SignUpError.NoError, false)]
        public async Task SignUp_SucceedsOnlyWhenTheStrategyReportsNoError(CommonError commonError, SignUpError signUpError, bool success)
        {
            var service = NewService(out var login);
            // The strategy's common and sign-up errors are both forwarded, and success needs both
            // to be NoError.
            login.Answers["SignUp"] = _ => Task.FromResult<(CommonError?, SignUpError?, string)>((commonError, signUpError, "detail"));

            var result = await service.SignUp(new SignupInformation { FirstName = "Al", LastName = "Bo", Email = "a@b", Password = "pw" });

            Assert.Equal(success, result.Success);
            if (!success) Assert.Equal((signUpError, commonError), (result.SpecificError, result.CommonError));
        }

        [Theory]
        [InlineData(0, 3, SignUpError.FirstNameEmptyError)]
        [InlineData(1, 3, SignUpError.FirstNameTooShortError)]
        [InlineData(50, 3, SignUpError.FirstNameTooLongError)]
        [InlineData(2, 1, SignUpError.LastNameTooShortError)]
        [InlineData(2, 50, SignUpError.LastNameTooLongError)]
        [InlineData(49, 2, SignUpError.SignupPseudonymousRequestFailed)]
        public async Task SignupPseudonymous_TakesNamesOfTwoTo49Characters(int firstNameLength, int lastNameLength, SignUpError expected)
        {
            // The web API answers the pseudonymous sign-up with Bad Request. First names of 0, 1
            // and 50 characters fail as empty, too short and too long. Last names of 1 and 50 fail
            // as too short and too long. Only 49 and 2 pass the checks, reach the web API and end
            // as SignupPseudonymousRequestFailed.
            var service = NewService(out _, out _, out var webApi);
            webApi.Answers["SignupPseudonymous"] = _ => Task.FromResult(WebApiResponse<SignUpPseudonymousResponse, VasWebApiError>
                .CreateErrorResponse(new Uri("http://127.0.0.1/"), null, System.Net.HttpStatusCode.BadRequest));

            var result = await service.SignupPseudonymous(new SignUpPseudonymousRequestTs
            {
                FirstName = new string('a', firstNameLength),
                LastName = new string('b', lastNameLength)
            });

            Assert.Equal(expected, result.SpecificError);
            Assert.Equal(expected == SignUpError.SignupPseudonymousRequestFailed, webApi.Calls.Any(c => c.Name == "SignupPseudonymous"));
        }

        [Theory]
        [InlineData(TargetSystem.Dev, BackgroundSystemType.Development)]
        [InlineData(TargetSystem.Test, BackgroundSystemType.TestSystem)]
        [InlineData(TargetSystem.Prod, BackgroundSystemType.Production)]
        [InlineData(TargetSystem.DevLocalMachine, BackgroundSystemType.DevelopmentInternal)]
        public void Construction_TakesTheBackgroundSystemFromTheWebApisTarget(TargetSystem target, BackgroundSystemType expected)
        {
            var service = NewService(out _, out var environment, out _, target);

            // Each web API target maps to one background system at construction, and the target
            // itself is left unchanged.
            Assert.Equal(expected, service.BackgroundSystemType);
            Assert.Equal(target, environment.TargetSystem);
            // A stored session goes back to the web API's target it came from.
            Assert.Equal(target, TicketingServiceModelsToWebApiModelsConverter.ConvertBackgroundSystemType(expected));
        }

        [Theory]
        [InlineData("PriceLevel", OrderErrors.NoValiditySelected)]
        [InlineData("Validity", OrderErrors.NoPriceLevelSelected)]
        [InlineData("PriceLevel,Validity", OrderErrors.NoError)]
        public void FindMissingParameters_NamesTheFirstRequiredParameterNotInTheSet(string present, OrderErrors expected)
        {
            var service = NewService(out _);
            // Each name in the row becomes a parameter stub that answers only its Type.
            var parameters = present.Split(',').Select(name =>
            {
                var parameter = Stub.Create<IProductParameter>(out var stub);
                stub.Answers["get_Type"] = _ => Enum.Parse<ProductParameterType>(name);
                return parameter;
            }).ToList();

            // PriceLevel is required before Validity, and the error names the first required type
            // with no parameter in the set. A set with only Validity reports NoPriceLevelSelected,
            // and a full set reports NoError.
            var error = service.FindMissingParameters(new[] { ProductParameterType.PriceLevel, ProductParameterType.Validity },
                new ProductParameterSet { ProductParameters = parameters }, new OrderingError());

            Assert.Equal(expected, error.Error);
        }

        // Configure a product. Where fewer travellers are allowed, up to its count may be entered.
        [Theory]
        [InlineData(true, 1, true)]
        [InlineData(true, 3, false)]
        [InlineData(false, 1, false)]
        [InlineData(false, 2, true)]
        public void Travellers_FewerThanTheCountAreCompleteOnlyWhereFewerAreAllowed(bool lessAllowed, int entered, bool complete)
        {
            // With a count of 2 and fewer allowed, 1 traveller is complete but 3 is not. Otherwise
            // 1 is not complete and 2 is.
            var parameter = new TravellerParameter { Count = 2, LessAllowed = lessAllowed, Travellers = Enumerable.Range(0, entered).Select(_ => new Traveller()).ToList() };

            Assert.Equal(complete, parameter.IsComplete());
        }

        [Theory]
        [InlineData(PayMethodType.Visa)]
        [InlineData(PayMethodType.Master)]
        [InlineData(PayMethodType.AmericanExpress)]
        [InlineData(PayMethodType.DinersClub)]
        public void CardTypes_SurviveTheWayToTheWebApiAndBack(PayMethodType type)
        {
            // Each card type converts to a charge card type and back to itself.
            var chargeCard = TicketingServiceModelsToWebApiModelsConverter.ConvertPayMethodType(type);

            Assert.Equal(type, WebApiModelsToTicketingServiceModelsConverter.ConvertChargeCardEnumType(chargeCard));
        }

        [Theory]
        [InlineData("2024-05-15 14:37:22", TimeValidityUnit.UnitHour, "2024-05-15 14:37:00")]
        [InlineData("2024-05-15 14:37:22", TimeValidityUnit.UnitDay, "2024-05-15 00:00:00")]
        [InlineData("2024-05-15 14:37:22", TimeValidityUnit.UnitWeek, "2024-05-13 00:00:00")]
        [InlineData("2024-05-19 23:59:00", TimeValidityUnit.UnitWeek, "2024-05-13 00:00:00")]
        [InlineData("2024-05-15 14:37:22", TimeValidityUnit.UnitMonth, "2024-05-01 00:00:00")]
        public void TrimDate_CutsToTheStartOfTheValidityUnit(string date, TimeValidityUnit unit, string expected)
        {
            // Hour keeps the minute and drops the seconds, and day cuts to midnight. Week goes
            // back to the Monday at midnight, even from late on the following Sunday. Month goes
            // to the first of the month at midnight.
            Assert.Equal(DateTime.Parse(expected), ((DateTime?)DateTime.Parse(date)).TrimDate(unit));
        }

        [Theory]
        [InlineData("de:08111:6115:1:2", "de:08111:6115:3", true)]
        [InlineData("de:08111:6115", "de:08111:6116", false)]
        [InlineData("de:08111:6115", "de:08222:6115", false)]
        [InlineData("", "de:08111:6115", true)]
        public void Ifopts_AreTheSameStopWhenCountryMunicipalAndStopMatch(string first, string second, bool same)
        {
            // Ids compare by their first three colon-separated parts, so an extra part on one side
            // doesn't matter, while a differing second or third part does. An empty first id
            // counts as the same stop.
            Assert.Equal(same, IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(first, second));
        }
    }
}
