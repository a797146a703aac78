/*
 * Builds the online-ticket request for a purchase from traveller data and a name-type ticket
 * control value, both derived from the pay model. Both builders test the same fallback chain in
 * the same order: ticket-holder passenger in the order, reference data with both names, the user,
 * the logged-in session customer, then customer data fetched from the web API.
 * CreateOnlineTicketRequest passes a null user to both, so the user step never applies on that
 * path and the session or fetch step is reached instead. DoNotCreateTicketOnPurchase is copied
 * straight from the pay model.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment
{
    public static class OnlineTicketRequestModelHelper
    {

        public static async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IVasWebApi webApi, IPaymentProviderPayModel payModel)
        {
            // The two builders run one after the other, and each calls GetCustomerData on its own
            // when it reaches the last fallback, so that case makes two web API requests.
            var travellerDataModel = await CreateTravellerData(null, webApi, payModel);
            var ticketControlModel = await CreateTicketControlModel(null, webApi, payModel); ;

            return new OnlineTicketRequest
            {
                TicketControl = ticketControlModel,
                TravellerData = travellerDataModel,
                DoNotCreateTicketOnPurchase = payModel.DoNotCreateTicketOnPurchase
            };
        }

        /// <summary>
        /// Priority: first TicketHolder passenger in any sale, then reference data with both names set,
        /// then user, then session customer, then fetched customer data.
        /// </summary>
        public static async Task<TravellerDataModel> CreateTravellerData(IUser user,
            IVasWebApi webApi, IPaymentProviderPayModel payModel)
        {
            TravellerDataModel travellerDataModel;
            // Picks the first sale holding a TicketHolder passenger; sales with a null PassengerList
            // are skipped, but a null Order or Sales throws.
            var sale = payModel.Order.Sales.FirstOrDefault(s => s.PassengerList?.FirstOrDefault(p =>
                                                                    p.PassengerType == PassengerTypeEnum.TicketHolder) !=
                                                                null);
            // Repeats the ticket-holder search inside the chosen sale to get the passenger itself;
            // it is null when no sale matched.
            var passenger = sale?.PassengerList?.FirstOrDefault(p => p.PassengerType == PassengerTypeEnum.TicketHolder);
            if (passenger != null)
            {
                // Passenger gender is not copied, so Gender keeps its default here.
                travellerDataModel = new TravellerDataModel
                {
                    FamilyName = passenger.LastName,
                    GivenName = passenger.FirstName,
                    BirthDate = passenger.BirthDate 
                };

            }
            else if (payModel.ReferenceData != null &&
                     !string.IsNullOrEmpty(payModel.ReferenceData.FirstName) &&
                     !string.IsNullOrEmpty(payModel.ReferenceData.Name))
            {
                // The reference gender is converted by casting its numeric value directly to
                // Genders.
                travellerDataModel = new TravellerDataModel
                {
                    FamilyName = payModel.ReferenceData.Name,
                    GivenName = payModel.ReferenceData.FirstName,
                    Gender = (Genders)payModel.ReferenceData.Gender,
                    BirthDate = payModel.ReferenceData.BirthDate
                };
            }
            else if (user != null)
            {
                // Only Male and Female are mapped; a null or any other Gender value keeps
                // default(Genders).
                Genders gender = default(Genders);
                if (user.Gender.HasValue)
                {
                    switch (user.Gender)
                    {
                        case Ticketing.Contracts.Common.Gender.Male:
                            gender = Genders.Male;
                            break;
                        case Ticketing.Contracts.Common.Gender.Female:
                            gender = Genders.Female;
                            break;
                    }
                }
                    
                  
                travellerDataModel = new TravellerDataModel
                {
                    FamilyName = user.LastName,
                    GivenName = user.FirstName,
                    Gender = gender, 
                    BirthDate = user.BirthDate
                };
            }
            else if (webApi.Session?.LoginData?.Customer != null)
            {
                Genders gender = default(Genders);
                // Any non-blank salutation other than exactly "Sir" gives Female under ordinal
                // matching, so "sir" gives Female; a blank or null salutation keeps
                // default(Genders).
                if (!string.IsNullOrWhiteSpace(webApi.Session.LoginData.Customer.Salutation))
                {
                    gender = webApi.Session.LoginData.Customer.Salutation.Equals("Sir", StringComparison.Ordinal)
                        ? Genders.Male
                        : Genders.Female;
                }
                    
                    
                travellerDataModel = new TravellerDataModel
                {
                    FamilyName = webApi.Session.LoginData.Customer.Lastname,
                    GivenName = webApi.Session.LoginData.Customer.Firstname,
                    Gender = gender,
                    BirthDate = webApi.Session.LoginData.Customer.BirthDate
                };
            }
            else
            {
                // Uses the pay model's Auth with no cancellation; a null response or null Content
                // leaves all three names and the birth date null instead of throwing, and Gender
                // is not set.
                var customerData = await webApi.GetCustomerData(payModel.Auth, CancellationToken.None);
                travellerDataModel = new TravellerDataModel
                {
                    FamilyName = customerData?.Content?.Lastname,
                    BirthDate = customerData?.Content?.BirthDate,
                    GivenName = customerData?.Content?.Firstname,
                };
            }

            return travellerDataModel;
        }

        /// <summary>
        /// Uses the same source priority as CreateTravellerData, producing a "first last" string
        /// typed as Name; a null part becomes empty in concatenation, so FirstName "Ana" with a
        /// null LastName gives "Ana ".
        /// </summary>
        public static async Task<TicketControlModel> CreateTicketControlModel(IUser user,
            IVasWebApi webApi, IPaymentProviderPayModel payModel)
        {
            TicketControlModel ticketControlModel;
            var sale = payModel.Order.Sales.FirstOrDefault(s => s.PassengerList?.FirstOrDefault(p =>
                                                                    p.PassengerType == PassengerTypeEnum.TicketHolder) !=
                                                                null);
            var passenger = sale?.PassengerList?.FirstOrDefault(p => p.PassengerType == PassengerTypeEnum.TicketHolder);


            if (passenger != null)
            {
                ticketControlModel = new TicketControlModel
                {
                    Value = passenger.FirstName + " " + passenger.LastName,
                    Type = TicketControlTypes.Name
                };
            }
            else if (payModel.ReferenceData != null &&
                     !string.IsNullOrEmpty(payModel.ReferenceData.FirstName) &&
                     !string.IsNullOrEmpty(payModel.ReferenceData.Name))
            {
                ticketControlModel = new TicketControlModel
                {
                    Value = payModel.ReferenceData.FirstName + " " + payModel.ReferenceData.Name,
                    Type = TicketControlTypes.Name
                };
            }
            else if (user != null)
            {
                ticketControlModel = new TicketControlModel
                {
                    Value = user.FirstName + " " + user.LastName,
                    Type = TicketControlTypes.Name
                };
            }
            else if (webApi.Session?.LoginData?.Customer != null)
            {
                ticketControlModel = new TicketControlModel
                {
                    Value = webApi.Session.LoginData.Customer.Firstname + " " +
                            webApi.Session.LoginData.Customer.Lastname,
                    Type = TicketControlTypes.Name
                };
            }
            else
            {
                var customerData = await webApi.GetCustomerData(payModel.Auth, CancellationToken.None);
                // When the fetch yields no content, both name parts are null and Value becomes a
                // single space.
                ticketControlModel = new TicketControlModel
                {
                    Value = customerData?.Content?.Firstname + " " + customerData?.Content?.Lastname,
                    Type = TicketControlTypes.Name

                };
            }

            return ticketControlModel;
        }
    }
}
