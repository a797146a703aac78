/*
 * Looks up display texts for one product's parameters and builds the parameter list for a
 * product's group. Both text methods first find the product from the gattung id, price level id,
 * tariff id and tariff version. They then pick the tariff from ProductPresentation and find the
 * entry for the requested parameter type by matching the product's own id for that parameter.
 * Titles come from an entry's Title, and descriptions from its named resource. CreateParameters
 * resolves the product group first and hands it to an overload that takes the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductParameter;

namespace Ralranor.App.Module.Ticketing.ProductService
{
    public partial class ProductService : IProductService
    {
        /// <summary>
        /// Returns "" when no product is found or the type has no case below. It returns null when
        /// the product is found but the matching entry or its Title is missing, so callers see two
        /// different empty results.
        /// </summary>
        public string GetParameterTitleId(ParamOnScreenTypeType type, string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var product = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);
            // An unknown tariff id falls back to the first tariff, while the product lookup above
            // still used the given id. First() throws InvalidOperationException when Tariffs is
            // empty.
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId) ?? ProductPresentation.Tariffs.First();
            if (product != null)
            {
                switch (type)
                {
                    case ParamOnScreenTypeType.validity:
                        // The id is taken from the product, not from the arguments. For example, a
                        // priceLevel request looks for the entry whose Id equals
                        // product.PriceLevelId.
                        var validity = tariff.Parameters.Validities.FirstOrDefault(v => v.Id == product.ValidityId);
                        return validity?.Title?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.priceLevel:
                        var priceLevel = tariff.Parameters.PriceLevels.FirstOrDefault(v => v.Id == product.PriceLevelId);
                        return priceLevel?.Title?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.tariffClass:
                        var tariffClass = tariff.Parameters.TariffClasses.FirstOrDefault(v => v.Id == product.TariffClassId);
                        return tariffClass?.Title?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.gattung:
                        var gattung = tariff.Parameters.Gattungen.FirstOrDefault(v => v.Id == product.GattungId);
                        return gattung?.Title?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.serviceClass:
                        var serviceClass = tariff.Parameters.ServiceClasses.FirstOrDefault(v => v.Id == product.ServiceClassId);
                        return serviceClass?.Title?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.reductionType:
                        var reductionType = tariff.Parameters.ReductionTypes.FirstOrDefault(v => v.Id == product.ReductionTypeId);
                        return reductionType?.Title?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.ticketDetails:
                        // Takes the first product group that meets both tests: it references this
                        // product, either by priced product id or by gattung id, and it has a
                        // ticketDetails on-screen parameter. A group that meets only one of the
                        // tests is skipped. The text then comes from the group's on-screen
                        // parameter, not from tariff.Parameters.
                        var ticketDetails = tariff.ProductGroups.FirstOrDefault(pg => pg.AssignedProductRefs.FirstOrDefault(apg => apg.pricedProductId == product.Id || apg.gattungId == product.GattungId) != null && pg.ParametersOnScreen.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.ticketDetails) != null);
                        // The same search runs again to get the ticketDetails entry inside the
                        // chosen group. Both searches stop at the first match, so they pick the
                        // same entry.
                        var ticketDetailsOnScreen = ticketDetails?.ParametersOnScreen.FirstOrDefault(p=> p.Type == ParamOnScreenTypeType.ticketDetails);
                        return ticketDetailsOnScreen?.Title?.Value.RemoveReferenceChar();
                }
            }
            // Also reached when the type has no case in the switch.
            return "";
        }

        /// <summary>
        /// Mirrors GetParameterTitleId, with the same lookups and the same "" or null results.
        /// Instead of Title, it reads the value of the named resource called description.
        /// </summary>
        public string GetParameterDescriptionId(ParamOnScreenTypeType type, string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var product = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId,tariffId, tariffVersion);
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId) ?? ProductPresentation.Tariffs.First();
            if (product != null)
            {
                switch (type)
                {
                    case ParamOnScreenTypeType.validity:
                        var validity = tariff.Parameters.Validities.FirstOrDefault(v => v.Id == product.ValidityId);
                        // FirstOrDefault takes the first resource named description, so any later
                        // one is ignored.
                        return validity?.TextElements?.NamedRessource?.FirstOrDefault(r => r.Name == NamedRessourceName.description)?.Res?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.priceLevel:
                        var priceLevel = tariff.Parameters.PriceLevels.FirstOrDefault(v => v.Id == product.PriceLevelId);
                        return priceLevel?.TextElements?.NamedRessource?.FirstOrDefault(r => r.Name == NamedRessourceName.description)?.Res?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.tariffClass:
                        var tariffClass = tariff.Parameters.TariffClasses.FirstOrDefault(v => v.Id == product.TariffClassId);
                        return tariffClass?.TextElements?.NamedRessource?.FirstOrDefault(r => r.Name == NamedRessourceName.description)?.Res?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.gattung:
                        var gattung = tariff.Parameters.Gattungen.FirstOrDefault(v => v.Id == product.GattungId);
                        return gattung?.TextElements?.NamedRessource?.FirstOrDefault(r => r.Name == NamedRessourceName.description)?.Res?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.serviceClass:
                        var serviceClass = tariff.Parameters.ServiceClasses.FirstOrDefault(v => v.Id == product.ServiceClassId);
                        return serviceClass?.TextElements?.NamedRessource?.FirstOrDefault(r => r.Name == NamedRessourceName.description)?.Res?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.reductionType:
                        var reductionType = tariff.Parameters.ReductionTypes.FirstOrDefault(v => v.Id == product.ReductionTypeId);
                        return reductionType?.TextElements?.NamedRessource?.FirstOrDefault(r => r.Name == NamedRessourceName.description)?.Res?.Value.RemoveReferenceChar();
                    case ParamOnScreenTypeType.ticketDetails:
                        var ticketDetails = tariff.ProductGroups.FirstOrDefault(pg => pg.AssignedProductRefs.FirstOrDefault(apg => apg.pricedProductId == product.Id || apg.gattungId == product.GattungId) != null && pg.ParametersOnScreen.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.ticketDetails) != null);
                        var ticketDetailsOnScreen = ticketDetails?.ParametersOnScreen.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.ticketDetails);
                        // Unlike the other cases, this one accepts a description or a message
                        // resource, whichever comes first in the list. It also returns the raw
                        // value without RemoveReferenceChar.
                        return ticketDetailsOnScreen?.TextElements?.NamedRessource?.FirstOrDefault(r => r.Name == NamedRessourceName.description || r.Name == NamedRessourceName.message)?.Res?.Value;
                }
            }
            return "";
        }

        /// <summary>
        /// Returns null, not an empty sequence, when no product group matches the four keys, so
        /// callers must check for null before enumerating.
        /// </summary>
        public IEnumerable<IProductParameter> CreateParameters(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var productGroup = FindProductGroupType(gattungsId, priceLevelId, tariffId, tariffVersion); 
            if (productGroup == null)
            {
                return null;
            }
            // Passes tariffId and tariffVersion on, so the overload builds the parameters against
            // the same tariff version that was used to find the group.
            return CreateParameters(productGroup, tariffId, tariffVersion);
        }
    }
}
