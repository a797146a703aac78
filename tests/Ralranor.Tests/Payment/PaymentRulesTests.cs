/*
 * Unit tests for the rules that build online ticket requests, traveller data and payment results.
 * Each traveller test builds a pay model through PayModel and a stubbed web API through WebApi,
 * calls a static helper, and compares a tuple of the fields it cares about. The web API stub
 * answers the session's login customer and a GetCustomerData fetch, and it records every call, so
 * a test can check whether the fetch was used. The remaining tests call result factories, the
 * query string parser and the timeout check directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.Models;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Xunit;

namespace Ralranor.Tests.Payment
{
    public class PaymentRulesTests
    {
        /// <summary>
        /// When passengerType is set, the order holds one sale with a single passenger of that
        /// type. Otherwise the sales list is empty. The reference may be null and is stored as
        /// ReferenceData either way.
        /// </summary>
        private static IPaymentProviderPayModel PayModel(PassengerTypeEnum? passengerType = null, EntitlementReference reference = null)
        {
            var sales = new List<Sale>();
            if (passengerType != null)
                sales.Add(new Sale { PassengerList = new[] { new PassengerModel { PassengerType = passengerType.Value, FirstName = "Pia", LastName = "Passenger" } } });
            return new PaymentProviderPayModel { Order = new Order { Sales = sales }, ReferenceData = reference };
        }

        /// <summary>
        /// Session returns a session stub whose LoginData holds sessionCustomer, and
        /// GetCustomerData completes with a success response carrying fetchedCustomer. Answers are
        /// keyed by member name, so property getters appear under their get_ accessor names.
        /// Through fake, the caller can read the recorded calls.
        /// </summary>
        private static IVasWebApi WebApi(Customer sessionCustomer, Customer fetchedCustomer, out Stub fake)
        {
            var session = Stub.Create<IVasWebApiSession>(out var sessionFake);
            sessionFake.Answers["get_LoginData"] = _ => new LoginData { Customer = sessionCustomer };
            var webApi = Stub.Create<IVasWebApi>(out fake);
            fake.Answers["get_Session"] = _ => session;
            fake.Answers["GetCustomerData"] = _ => Task.FromResult(
                WebApiResponse<Customer, VasWebApiError>.CreateSuccessResponse(new Uri("http://127.0.0.1/"), null, "", System.Net.HttpStatusCode.OK, fetchedCustomer));
            return webApi;
        }

        [Fact]
        public async Task TravellerData_TicketHolderPassengerComesBeforeReferenceData()
        {
            var reference = new EntitlementReference { FirstName = "Rea", Name = "Reference", Gender = App.Module.Ticketing.Contracts.Common.Gender.Female };
            var webApi = WebApi(null, null, out _);

            // The same reference data goes into both requests; only the passenger type differs.
            var fromPassenger = await OnlineTicketRequestModelHelper.CreateOnlineTicketRequest(webApi, PayModel(PassengerTypeEnum.TicketHolder, reference));
            var fromReference = await OnlineTicketRequestModelHelper.CreateOnlineTicketRequest(webApi, PayModel(PassengerTypeEnum.FellowTravellers, reference));

            // A TicketHolder passenger wins over the reference data, and the ticket control text
            // is its first and last name joined by a space. A FellowTravellers passenger is passed
            // over, so the reference supplies family name, gender and ticket control text instead.
            Assert.Equal(("Passenger", "Pia Passenger"), (fromPassenger.TravellerData.FamilyName, fromPassenger.TicketControl.Value));
            Assert.Equal(("Reference", Genders.Female, "Rea Reference"),
                (fromReference.TravellerData.FamilyName, fromReference.TravellerData.Gender, fromReference.TicketControl.Value));
        }

        /// <summary>
        /// These cases show that the salutation match is case sensitive. "Sir" gives Male, while
        /// "sir" falls to Female just as "Madam" does. A blank salutation gives Unknown.
        /// </summary>
        [Theory]
        [InlineData("Sir", Genders.Male)]
        [InlineData("sir", Genders.Female)]
        [InlineData("Madam", Genders.Female)]
        [InlineData(" ", Genders.Unknown)]
        public async Task TravellerData_SessionCustomerGenderFromSalutation(string salutation, Genders expected)
        {
            var webApi = WebApi(new Customer { Salutation = salutation, Lastname = "Session" }, null, out var fake);

            var data = await OnlineTicketRequestModelHelper.CreateTravellerData(null, webApi, PayModel());

            Assert.Equal(("Session", expected), (data.FamilyName, data.Gender));
            // A customer in the session's login data is enough, so the web API is not asked to
            // fetch customer data.
            Assert.DoesNotContain(fake.Calls, c => c.Name == "GetCustomerData");
        }

        [Fact]
        public async Task TravellerData_WithoutAnySourceFetchesCustomerData()
        {
            // With no passenger, no reference and no session customer, the names come from the
            // GetCustomerData response.
            var webApi = WebApi(null, new Customer { Firstname = "Fey", Lastname = "Fetched" }, out _);

            var data = await OnlineTicketRequestModelHelper.CreateTravellerData(null, webApi, PayModel());

            Assert.Equal(("Fetched", "Fey"), (data.FamilyName, data.GivenName));
        }

        [Theory]
        [InlineData(null, PayError.UnknownError)]
        [InlineData(PayError.CreateTicketFailed, PayError.CreateTicketFailed)]
        [InlineData(PayError.TimeOut, PayError.TimeOut)]
        public void ProviderResult_CreateError_FallsBackToUnknownError(PayError? given, PayError expected)
        {
            // A null PayError becomes UnknownError, and a given error is kept. The first argument
            // becomes PspErrorCode, and Order stays null.
            var result = PaymentProviderResult.CreateError("E1", "msg", null, null, given);

            Assert.False(result.Success);
            Assert.Equal((expected, "E1", (Order)null), (result.Error, result.PspErrorCode, result.Order));
        }

        [Fact]
        public void RegisterResult_FromCompletedRegistration_CarriesPayMethod()
        {
            // Ident, Holder and ExternalReferenceNumber from the completed registration are copied
            // onto the result's PayMethod, and the error is NoError.
            var result = RegisterPayMethodResult.Create(new CompleteRegistrationResponse { Ident = "PM1", Holder = "Hal", ExternalReferenceNumber = "X9" });

            Assert.True(result.Success);
            Assert.Equal((RegisterPayMethodError.NoError, "PM1", "Hal", "X9"),
                (result.Error, result.PayMethod.Ident, result.PayMethod.Holder, result.PayMethod.ExternalReferenceNumber));
            // A result built with CreateError carries no pay method.
            Assert.Null(RegisterPayMethodResult.CreateError(RegisterPayMethodError.TimeOut, "m", null, 7).PayMethod);
        }

        [Fact]
        public void ParseQueryString_KeepsTextUpToSecondEqualsAndDropsBareNames()
        {
            // The leading "?" is skipped and the text is split into "&" pairs. Only the text
            // between the first and second "=" is kept, so "b=x=y" gives "x". A bare name such as
            // "c" gets no entry and reads as null.
            var query = App.Module.Payment.HttpUrlTools.ParseQueryString("?a=1&b=x=y&c");

            Assert.Equal(("1", "x", (string)null), (query["a"], query["b"], query["c"]));
        }

        [Theory]
        [InlineData("request timeout", true)]
        [InlineData("operation canceled", true)]
        [InlineData("refused", false)]
        public void IsTimeoutError_ReadsExceptionMessage(string message, bool expected)
        {
            var response = WebApiResponse<Order, VasWebApiError>.CreateExceptionResponse(new Uri("http://127.0.0.1/"), null, new Exception(message));

            // The decision rests on the exception message alone: "request timeout" and "operation
            // canceled" count as timeouts, and "refused" does not.
            Assert.Equal(expected, response.IsTimeoutError());
        }
    }
}
