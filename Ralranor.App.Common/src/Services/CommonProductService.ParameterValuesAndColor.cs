/*
 * Supplies the selectable values for a product parameter and assigns a display color to a priced
 * product. LoadParameterValues branches on the runtime type of the parameter. Reduction and
 * gattung values are loaded asynchronously and then reordered to follow the position order of the
 * supplied web API products. Passenger and ticket-holder values are built in place from localized
 * texts. LoadColor maps a product's position onto a fixed palette and looks up a color description
 * keyed by the same position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : Module.Ticketing.ProductService.ProductService, ICommonProductService, Module.Ticketing.ProductService.IProductService
    {
        /// <summary>
        /// Returns the values for one parameter. The ordering sources differ by case:
        /// webApiProducts drives the order of reductions and gattungen, while productGroupType
        /// decides which ticket-holder values appear.
        /// </summary>
        public async Task<IEnumerable<ParameterValueApp>> LoadParameterValues(string tariffId, string priceLevelId,
            ProductParameterApp productParameter, DateTime tariffVersion,
            ProductGroupType productGroupType,
            IEnumerable<PricedProduct> webApiProducts)
        {
            switch (productParameter)
            {
                // Reduction ids are collected from every product in ascending Position order,
                // skipping products without a type or reduction list, and duplicates keep their
                // first place. Example: products at positions 2 and 1 with reductions [B] and [A,
                // B] yield [A, B].
                case ReductionParameter:
                    var reductions =
                        await LoadReductionValues(tariffId, priceLevelId, tariffVersion);

                    var sortedReductionTypes = webApiProducts
                        .OrderBy(p => p.Position)
                        .Select(p => p.Type?.Reductions?.Select(g => g.Id))
                        .Where(p => p != null)
                        .SelectMany(p => p!)
                        .Distinct()
                        .ToList();

                    // IndexOf returns -1 for an id missing from the sorted list, so such values
                    // sort ahead of all known ones. OrderBy is stable, so ties keep the order in
                    // which they were loaded.
                    return reductions.OrderBy(p => sortedReductionTypes.IndexOf(((ReductionParameter)(object)p).Id));

                // Gattung values are ordered by the distinct Zone values of the products, taken in
                // Position order, and unknown ids again get -1 and come first.
                case GattungsParameter:
                    var gattungPrices = await LoadGattungPricesValues(tariffId, priceLevelId, tariffVersion);

                    var sortedGattungen = webApiProducts
                        .OrderBy(p => p.Position)
                        .Select(p => p.Zone)
                        .Distinct()
                        .ToList();

                    return gattungPrices.OrderBy(p => sortedGattungen.IndexOf(((GattungsParameter)(object)p).Id));

                // The passenger values are fixed: second class carries 1 and first class carries
                // 2. The service itself is passed to each value.
                case PassengerParameter passengerParameter:
                    return new List<PassengerParameterValue>(new[]
                    {
                        new PassengerParameterValue(Texts.FindText("SecondClass"), 1, this),
                        new PassengerParameterValue(Texts.FindText("FirstClass"), 2, this),
                    });
                // The two branches below test opposite conditions on productGroupType, so at most
                // one of them adds values and no holder appears twice. The list stays empty when
                // neither branch applies.
                case TicketHolderParameter ticketHolderParameter:
                    //only add the customer when customer parameter in availableparameter
                    var parameterValues = new List<TicketHolderParameterValue>();
                    if (productGroupType == ProductGroupType.Ticket)
                    {
                        parameterValues.AddRange(
                            new[]
                            {
                                new TicketHolderParameterValue(Texts.FindText("TicketForMyself"),
                                    TicketHolder.Myself),
                                new TicketHolderParameterValue(Texts.FindText("GuestTicket"),
                                    TicketHolder.Guest)
                            });
                    }


                    // The customer option is offered only for non-ticket groups. This requires the
                    // named type to be found by Helpers.AssemblyContainsType and the current user
                    // to be allowed to edit customer fields. Because && short-circuits, the user
                    // check is awaited only when the type is present.
                    if (Helpers.AssemblyContainsType("Ralranor.App.Module.Ticketing.CustomerSearch.CustomerSearch") && 
                        await new User().CanCustomerFieldsEdited() && productGroupType != ProductGroupType.Ticket)
                    {

                        parameterValues.Add(new TicketHolderParameterValue(Texts.FindText("TicketForCustomer"),
                            TicketHolder.Customer));
                        parameterValues.Add(new TicketHolderParameterValue(Texts.FindText("GuestTicket"),
                            TicketHolder.Guest));
                        parameterValues.Add(new TicketHolderParameterValue(Texts.FindText("TicketForMyself"),
                            TicketHolder.Myself));
                    }

                    return parameterValues;
                // Any parameter type not matched above is rejected rather than given an empty
                // list.
                default:
                    throw new ArgumentException("Unknown parameter");
            }
        }

        /// <summary>
        /// Sets Color and ColorDescription on the product, both derived from
        /// PricedProduct.Position.
        /// </summary>
        public void LoadColor(PricedProductWithProductRef product)
        {
            //http://templatecolors.com/
            var colors = new List<string?>() {
                "#8d6e63",
                "#795548",
                "#ff5722",
                "#d84315",
                "#bf360c",
                "#ff9800",
                "#ff8f00",
                "#f57f17",
                "#ffc107",
                "#ffa000",
                "#ff6f00",
                "#ffeb20",
                "#ffd900",
                "#ffc400",
                "#cddc39",
                "#afb42b",
                "#9e9d24",
                "#8bc34a",
                "#689f38",
                "#76ff03",
                "#64dd17",
                "#4caf50",
                "#2e7d32",
                "#00e676",
                "#00c853",
                "#00e676",
                "#00c853",
                "#00c853",
                "#b9f6ca",
                "#008b38",
                "#009b38",
                "#00871f",
                "#007a1c",
                "#00ab39",
                "#00e64f",
                "#004711",
                "#005c1f",
                "#00e655",
                "#004a11",
                "#00590b",
                "#008b06",
                "#00e619",
                "#00ad07",

                "#26a69a",
                "#00897b",

                "#00e54a",
                "#00a33f",
                "#009c24",
                "#006b00",
                "#00820c",
                "#008327",
                "#00e20c",


                "#388d61",
                "#005959",
                "#225700",
                "#225700",

                "#005959",
                "#00bfa5",
                "#00897b",


                "#009688",

                "#6990AB",
                "#23626E",
                "#B7d7e8",
                "#bbe7fc",
                "#519bc8",
                "#88C425",
                "#40524A",
                "#006851",
                "#682f00",
                "#16bd10",
                "#773c00",
                "#bd0a0b",
                "#ff332b",
                "#008a17",
                "#2195f3",
                "#0b63c5",
                "#8e24aa",
                "#6a1b9a",
                "#ea80fc",
                "#d500f9",
                "#aa00ff",
                "#673ab7",
                "#4527a0",
                "#7c4dff",
                "#651fff",
                "#b388ff",
                "#9e9e9e",
                "#616161",
                "#ffd600",
                "#ffab00",
                "#bdbdbd",
                "#6c000d"
            };
            // Duplicate entries are removed before the modulo below, so the palette size is the
            // count of distinct colors and each index points to a unique color.
            colors = colors.Distinct().ToList();
            var colorIndex = 0;

            if (product is PricedProductWithProductRef selected)
            {
                // The position wraps around the palette. With N distinct colors, position N + 2
                // gets index 2, the same color as position 2.
                colorIndex = selected.PricedProduct.Position % colors.Count;
            }


            product.Color = colors[colorIndex];
            // The description text is keyed by position, not by color index, so positions that
            // share a wrapped color still look up separate texts.
            product.ColorDescription = Texts.FindText("ProductColor." + product.PricedProduct.Position);
        }
    }
}
