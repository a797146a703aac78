/*
 * Builds a ticket product item for the CiBo group of the product presentation and provides a
 * helper that turns a priced product's station references into station names. The item builder
 * first resolves the ticket holder's name, then walks the group's tariff references. For each one
 * it takes the tariff version valid at the current server time and looks for an entrainment rule
 * whose KaType 1 entry fixes exactly the adult count. It then looks for a product with the
 * requested service class and that rule. The first hit becomes a ProductItem via
 * CreateProductItem, with a passenger parameter appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductPresentation.Interfaces;
using Ralranor.App.Common.Models;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductService;
using static Ralranor.App.Module.Ticketing.Text;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Returns null when the holder's name is incomplete, when the presentation has no CiBo
        /// group, or when no tariff reference yields a matching product; otherwise it returns the
        /// item built from the first matching reference.
        /// </summary>
        public async Task<ProductItem> CreateCiboProductItem(bool firstClass, int numberAdults, int numberAnimals, int numberBikes, int numberChildren, string startIfopt, string startName)
        {
            ProductItem productItem = null;

            var groupFound = ProductPresentation.Groups
                    .FirstOrDefault(g => g.Type == ProductPresentationGroupType.CiBo);

            // The stored user is preferred; the session user is used only when the stored user
            // resolves to null.
            var ticketHolder = await _userStorage?.GetUserAsync() ?? TicketingService?.Session?.User;
            var ticketHolderFirstName = ticketHolder?.FirstName ?? "";
            var ticketHolderLastName = ticketHolder?.LastName ?? "";
            
            // Both names are required because the first adult passenger entry carries them, so a
            // missing name stops the method before any tariff lookup.
            if ((String.IsNullOrWhiteSpace(ticketHolderFirstName)) || (String.IsNullOrWhiteSpace(ticketHolderLastName)))
            {
                _coreApp.AppLog.Error("CreateCiboProductItem ticketHolderFirstName or/and ticketHolderLastName of ticketholder null or empty");
                return null;
            }
            
            if (groupFound != null)
            {
                foreach (var productGroupRef in groupFound.ProductGroupRefs)
                {
                    // A tariff only matches if both its Id and its Version equal the reference's
                    // tariff and the version valid at the current server time.
                    var possibleTariffVersion = GetPossibleTariffVersion(productGroupRef.TariffId, _timeService.CurrentServerTime);
                    var tariffFound = ProductPresentation.Tariffs
                        .FirstOrDefault(t => t.Id == productGroupRef.TariffId && t.Version == possibleTariffVersion);
                    
                    if (tariffFound != null)
                    {
                        // ServiceClassId is compared as a string, so first class maps to "1" and
                        // every other request to "2".
                        var serviceClassNumber = firstClass ? "1" : "2";

                        // The match is exact, not a range: with numberAdults 2 a rule whose KaType
                        // 1 entry has Min 2 and Max 2 matches, while one with Min 1 and Max 3 does
                        // not.
                        var entrainmentRule = tariffFound.EntrainmentRules.FirstOrDefault(er =>
                            {
                                var entrainment = er.Entrainment.FirstOrDefault(ent => ent.KaType == 1);
                                
                                return (entrainment != null && entrainment.Min == numberAdults && entrainment.Max == numberAdults);
                            });

                        // The null check on the rule sits inside the predicate, so a tariff
                        // without a matching rule yields no product and the loop moves to the next
                        // reference.
                        var ci_boProduct = tariffFound.Products.FirstOrDefault(p => 
                            p.ServiceClassId == serviceClassNumber &&
                            entrainmentRule != null &&
                            p.EntrainmentRuleId == entrainmentRule.Id);

                        if (ci_boProduct != null)
                        {
                            var productItemInfoModel = new ProductItemInfoModel()
                            {
                                PriceLevelId = ci_boProduct.PriceLevelId,
                                GattungId = ci_boProduct.GattungId,
                                TariffId = tariffFound.Id,
                                TariffVersion = possibleTariffVersion
                            };
                            
                            productItem = await CreateProductItem(productItemInfoModel);
                            
                            // Using the current parameter count as the position places the
                            // passenger parameter after every parameter CreateProductItem already
                            // added.
                            var passengerParameter = new ProductParameterApp(
                                ParamOnScreenTypeType.Passengers, productItem.Parameters.Count,
                                    PASSENGERS, null, null);

                            List<Passenger> passenger = new List<Passenger>();

                            var passengerConfig = new PassengerConfig()
                            {
                                PassengerFormatString = _resourcesCacheService.GetResString(PASSENGER_FORMAT),
                                FirstNameHint = _resourcesCacheService.GetResString(FIRST_NAME),
                                LastNameHint = _resourcesCacheService.GetResString(LAST_NAME)
                            };

                            PassengerParameter passengerParam = new PassengerParameter(_coreApp, passengerConfig);

                            // Counts passenger entries, not persons: three adults and two
                            // children, with both request flags set, give three entries (holder,
                            // two further adults, two children).
                            int passengerCount = 0;
                            
                            if (numberAdults > 0)
                            {
                                // No null-conditional is needed here because the rule was chosen
                                // only if it has a KaType 1 entry; only the lowest bit of
                                // RequestType is tested.
                                if ((entrainmentRule.Entrainment.FirstOrDefault(ent => ent.KaType == 1).RequestType & 1) == 1)
                                {
                                    passengerCount++;
                                    // Only the ticket holder gets the extended collection type
                                    // with names filled in.
                                    passenger.Add(
                                        new Passenger()
                                        {
                                            FirstName = ticketHolderFirstName, LastName = ticketHolderLastName,
                                            Type = SortOfPassengers.Adult,
                                            CollectionType = DataCollectionTypes.Extended
                                        });

                                    // All remaining adults are folded into one simple entry whose
                                    // Quantity is numberAdults minus one.
                                    if (numberAdults > 1)
                                    {
                                        passengerCount++;
                                        passenger.Add(new Passenger()
                                            {
                                                Quantity = (numberAdults - 1), Type = SortOfPassengers.Adult,
                                                CollectionType = DataCollectionTypes.Simple
                                            }
                                        );
                                    }
                                }
                            }

                            if (numberBikes > 0)
                            {
                                // If the rule has no KaType 65 entry, the lifted expression is
                                // null, the comparison is false, and the bikes are left out of the
                                // parameter without any log entry.
                                if ((entrainmentRule.Entrainment.FirstOrDefault(ent => ent.KaType == 65)?.RequestType & 1) == 1)
                                {
                                    passengerCount++;
                                    passenger.Add(new Passenger()
                                        {
                                            Quantity = numberBikes, Type = SortOfPassengers.Bike,
                                            CollectionType = DataCollectionTypes.Simple
                                        }
                                    );
                                }
                            }

                            if (numberChildren > 0)
                            {
                                // Children follow the same pattern with KaType 2, so a missing
                                // entry likewise drops them without a log entry.
                                if ((entrainmentRule.Entrainment.FirstOrDefault(ent => ent.KaType == 2)?.RequestType & 1) == 1)
                                {
                                    passengerCount++;
                                    passenger.Add(new Passenger()
                                        {
                                            Quantity = numberChildren, Type = SortOfPassengers.Child,
                                            CollectionType = DataCollectionTypes.Simple
                                        }
                                    );
                                }
                            }

                            // The count is set before the loop below writes Passengers by index;
                            // it equals passenger.Count because each Add above is paired with an
                            // increment.
                            passengerParam.SetPassengerCount(passengerCount);

                            for (var i = 0; i < passenger.Count; i++)
                            {
                                Passenger p = passenger[i];
                                passengerParam.Passengers[i] = p;
                            }

                            passengerParameter.SelectedValue = passengerParam;
                            productItem.AddParameter(passengerParameter);
                            // Stops at the first tariff reference that produced a product, so
                            // later references in the group are never examined.
                            break;
                        }
                    }
                }
            }
            else
            {
                // Only the missing-group case is logged; a group whose references all fail to
                // match returns null without a log entry.
                _coreApp.AppLog.Error("Es wurde keine CiBo-Tarif in der PP gefunden");
            }

            return  productItem;
        }

        /// <summary>
        /// Gathers distinct station reference values from all items of the product in first-seen
        /// order, then expands each through the presentation util into station names.
        /// </summary>
        private IEnumerable<string> CreateStationsList(PricedProductRefType product, string tariffId, DateTime tariffVersion)
        {
            var stationRefs = new List<string>();

            // A product with null or empty Items yields an empty list without calling the resource
            // lookup.
            if (product.Items != null && product.Items.Length > 0)
            {
                foreach (var item in product.Items)
                {
                    if (item.StationsByZoneIdListRef != null && item.StationsByZoneIdListRef.Length > 0)
                    {
                        foreach (var stationRef in item.StationsByZoneIdListRef)
                        {
                            // Duplicates are removed only at the reference level, so two different
                            // references whose strings share a name still produce that name twice.
                            if (!stationRefs.Contains(stationRef.Value))
                            {
                                stationRefs.Add(stationRef.Value);
                            }
                        }
                    }
                }
            }

            var parameterValueApps = new List<string>();
            
            foreach (var stationRef in stationRefs)
            {
                // Each resolved string is split on semicolons into separate names, so "A;B" adds
                // two entries, and "A;" adds "A" and an empty string because Split keeps empty
                // parts.
                var stationNamesString = _commonProductPresentationUtil.GetString(stationRef, _resourcesCacheService, tariffId);
                parameterValueApps.AddRange(stationNamesString.Split(';'));
            }

            return parameterValueApps;
        }
    }
}
