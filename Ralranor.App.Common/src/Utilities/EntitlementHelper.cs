/*
 * Builds the request for creating an entitlement from the stored user, a receipt reference, an
 * order number and a tariff point relation. A single async method reads the user from storage and
 * maps their name, gender and birth date into traveller data. It wraps that data, together with a
 * barcode ticket control, into an online ticket request. The time service supplies the departure
 * time.
 */
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Utilities
{
    public static class EntitlementHelper
    {
        /// <summary>
        /// Returns null when no user is stored; callers must handle that.
        /// </summary>
        public static async Task<CreateEntitlementRequestModel> CreateEntitlementRequestModel(ITicketingService ticketingService, ITimeService timeService, IUserStorage userStorage, string receiptReferenceNumber, long orderNumber, TariffPointRelationDomainModel tariffPointRelation)
        {
            // The user is read from storage on every call and never cached here, so the result
            // reflects whatever is stored at call time.
            var anyone = await userStorage.GetUserAsync();
            if (anyone != null)
            {
                // LastName maps to FamilyName and FirstName to GivenName. Gender goes through the
                // converter instead of being copied directly.
                var td = new TravellerDataModel
                         {
                             FamilyName = anyone.LastName,
                             GivenName = anyone.FirstName,
                             Gender = TicketingServiceModelsToWebApiModelsConverter.ConvertGenders(anyone.Gender),
                             BirthDate = anyone.BirthDate
                         };

                // The barcode control value is the user's first and last name joined by one space.
                var tc = new TicketControlModel
                         {
                             Value = anyone.FirstName + " " + anyone.LastName,
                             Type = TicketControlTypes.Barcode
                         };

                // The barcode control and the traveller data both come from the same user record.
                var otr = new OnlineTicketRequest
                          {
                              TicketControl = tc,
                              TravellerData = td
                          };

                // Departure is set to the current server time, so the request refers to the moment
                // of creation.
                var entitlementRequestModel = new CreateEntitlementRequestModel
                                              {
                                                  Departure = timeService.CurrentServerTime,
                                                  OrderNumber = orderNumber,
                                                  ReceiptReferenceNumber = receiptReferenceNumber,
                                                  OnlineTicket = otr,
                                                  TariffPointRelation = tariffPointRelation,
                                                  UseExistingSaleTariffPointStart = false,
                                              };
                // UseExistingSaleTariffPointStart is always false here, whatever the inputs are.
                return entitlementRequestModel;
            }

            return null;
        }
    }
}
