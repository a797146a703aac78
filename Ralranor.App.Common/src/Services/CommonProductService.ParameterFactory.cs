/*
 * Builds the selectable parameter values shown for a priced product (gattung, service class,
 * reduction, validity, price level, tariff class) from the entries of a product presentation
 * tariff. It also gives predicates that tell whether a given value matches the product currently
 * chosen. Callers fill the public fields first, and the methods only read them. Each Create method
 * finds its entry by id in ppTariff.Parameters and resolves a title and an explanation text
 * through the owning service's utilities. It then picks the entry's Icon resource or, failing
 * that, the caller's default image. Validity and tariff class values also carry a price fetched
 * through service.GetProduct, and a price level can come back wrapped as a ViaParameter.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.Collections.Generic;
using System.Linq;
using TicketingProductService = Ralranor.App.Module.Ticketing.ProductService.ProductService;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : TicketingProductService, ICommonProductService, IProductService
    {
        /// <summary>
        /// Keeps the shared tariff and product context in public fields, so one instance can serve
        /// many Create and IsCurrent calls for the same tariff.
        /// </summary>
        private sealed class ParameterFactory
        {
            public string tariffId;
            public DateTime tariffVersion;
            /// <summary>
            /// Owning service whose text, image, resource cache and product lookup helpers every
            /// Create method goes through.
            /// </summary>
            public CommonProductService service;
            public ProductPresentationTariff ppTariff;
            /// <summary>
            /// Product whose ids the IsCurrent predicates compare against; it must be set before
            /// any of them is called.
            /// </summary>
            public PricedProductRefType product;
            /// <summary>
            /// Read only by IsCurrentStartZoneList, so it may stay unset if that method is never
            /// called.
            /// </summary>
            public PriceLevelValueType currentlyAssignedPriceLevel;

            internal GattungsParameter CreateGattungsParameter(string gattungsId, IImage defaultImage)
            {
                // The null-conditional on ppTariff short-circuits the whole chain, including
                // FirstOrDefault, so a missing tariff gives a null gattung, just as an unknown id
                // does.
                GattungenValueType gattung = ppTariff?.Parameters.Gattungen.FirstOrDefault(gatt => gatt.Id == gattungsId);
                ITextResource titleResource = service._commonProductPresentationUtil.GetTextResource(service._coreApp, gattung?.Title?.Value, tariffId);
                // Even with no matching entry a parameter is still built, with a null id and a
                // title resolved from a null key.
                GattungsParameter parameter = new GattungsParameter(gattung?.Id, service._resourcesCacheService.GetResString(titleResource));

                string iconName = gattung?.Images?.NamedRessource?.FirstOrDefault(val => val.Name == NamedRessourceName.Icon)?.Res?.Value;
                // GetImageEnum returns the resolved image through the out argument; a null result
                // leaves the choice to the fallback below.
                service._commonProductPresentationUtil.GetImageEnum(iconName, out IImage icon);

                string explanationKey = gattung?.TextElements?.NamedRessource?.FirstOrDefault(val => val.Name == NamedRessourceName.Explanation)?.Res?.Value;
                parameter.Explanation = service._commonProductPresentationUtil.GetTextResource(service._coreApp, explanationKey, tariffId);

                // The tariff's own icon takes precedence over defaultImage; when both are null the
                // icon property keeps whatever value the constructor gave it.
                if (icon != null)
                {
                    parameter.GattungsIcon = icon;
                }
                else if (defaultImage != null)
                {
                    parameter.GattungsIcon = defaultImage;
                }
                return parameter;
            }

            internal bool IsCurrentGattung(ParameterValueApp pv)
            {
                // The direct cast throws InvalidCastException if pv is any other parameter type,
                // so this predicate must only be applied to values from CreateGattungsParameter.
                return ((GattungsParameter)pv).Id == product.GattungId;
            }

            internal ServiceClassParameter CreateServiceClassParameter(string serviceClassId, IImage defaultImage)
            {
                // Unlike the gattung lookup, ppTariff is dereferenced without a null check here,
                // so it must be set before this call.
                ServiceClassValueType serviceClass = ppTariff.Parameters.ServiceClasses.FirstOrDefault(sc => sc.Id == serviceClassId);
                // An unknown service class id yields null rather than an empty parameter, so
                // callers must handle a null result.
                if (serviceClass != null)
                {
                    ITextResource titleResource = service._commonProductPresentationUtil.GetTextResource(service._coreApp, serviceClass.Title?.Value, tariffId);
                    ServiceClassParameter parameter = new ServiceClassParameter(serviceClass.Id, service._resourcesCacheService.GetResString(titleResource));

                    string iconName = serviceClass.Images?.NamedRessource?.FirstOrDefault(val => val.Name == NamedRessourceName.Icon)?.Res?.Value;
                    service._commonProductPresentationUtil.GetImageEnum(iconName, out IImage icon);

                    string explanationKey = serviceClass.TextElements?.NamedRessource?.FirstOrDefault(val => val.Name == NamedRessourceName.Explanation)?.Res?.Value;
                    parameter.Explanation = service._commonProductPresentationUtil.GetTextResource(service._coreApp, explanationKey, tariffId);

                    if (icon != null)
                    {
                        parameter.ServiceClassIcon = icon;
                    }
                    else if (defaultImage != null)
                    {
                        parameter.ServiceClassIcon = defaultImage;
                    }
                    return parameter;
                }
                return null;
            }

            internal bool IsCurrentServiceClass(ParameterValueApp pv)
            {
                // Matches the candidate's id against the chosen product's ServiceClassId.
                return ((ServiceClassParameter)pv).Id == product.ServiceClassId;
            }

            internal ReductionParameter CreateReductionParameter(string reductionId, IImage defaultImage)
            {
                // An unmatched reduction id still produces a parameter, with a null id, as in the
                // gattung case.
                ReductionTypeValueType reduction = ppTariff.Parameters.ReductionTypes.FirstOrDefault(sc => sc.Id == reductionId);
                ITextResource titleResource = service._commonProductPresentationUtil.GetTextResource(service._coreApp, reduction?.Title?.Value, tariffId);
                ReductionParameter parameter = new ReductionParameter(reduction?.Id, service._resourcesCacheService.GetResString(titleResource));

                string iconName = reduction?.Images?.NamedRessource?.FirstOrDefault(val => val.Name == NamedRessourceName.Icon)?.Res?.Value;
                service._commonProductPresentationUtil.GetImageEnum(iconName, out IImage icon);

                string explanationKey = reduction?.TextElements?.NamedRessource?.FirstOrDefault(val => val.Name == NamedRessourceName.Explanation)?.Res?.Value;
                parameter.Explanation = service._commonProductPresentationUtil.GetTextResource(service._coreApp, explanationKey, tariffId);

                if (icon != null)
                {
                    parameter.ReductionIcon = icon;
                }
                else if (defaultImage != null)
                {
                    parameter.ReductionIcon = defaultImage;
                }
                return parameter;
            }

            internal bool IsCurrentReduction(ParameterValueApp pv)
            {
                // The cast requires pv to be a ReductionParameter.
                return ((ReductionParameter)pv).Id == product.ReductionTypeId;
            }

            internal ValidityParameter CreateValidityParameter(string validityId, string currentGattungsId, string currentPriceLevelId, IImage defaultImage)
            {
                ValidityValueType validity = ppTariff.Parameters.Validities.FirstOrDefault(val => val.Id == validityId);
                ITextResource titleResource = service._commonProductPresentationUtil.GetTextResource(service._coreApp, validity?.Title?.Value, tariffId);
                // The price comes from the product found for the passed price level and gattung;
                // validityId itself is not part of this lookup.
                PricedProduct pricedProduct = service.GetProduct(currentPriceLevelId, currentGattungsId, tariffId, tariffVersion, null, null);
                // A missing product, or one without a price, gives 0.0m: if GetProduct returns
                // null, price is 0.0m and the parameter still shows.
                decimal price = pricedProduct?.Price?.Amount ?? 0.0m;
                ValidityParameter parameter = new ValidityParameter(validity?.Id, service._resourcesCacheService.GetResString(titleResource), price);

                string iconName = validity?.Images?.NamedRessource?.FirstOrDefault(val => val.Name == NamedRessourceName.Icon)?.Res?.Value;
                service._commonProductPresentationUtil.GetImageEnum(iconName, out IImage icon);

                string explanationKey = validity?.TextElements?.NamedRessource?.FirstOrDefault(val => val.Name == NamedRessourceName.Explanation)?.Res?.Value;
                parameter.Explanation = service._commonProductPresentationUtil.GetTextResource(service._coreApp, explanationKey, tariffId);

                if (icon != null)
                {
                    parameter.ValidityIcon = icon;
                }
                else if (defaultImage != null)
                {
                    parameter.ValidityIcon = defaultImage;
                }
                return parameter;
            }

            internal bool IsCurrentValidity(ParameterValueApp pv)
            {
                // Compares against the ValidityId of the chosen product.
                return ((ValidityParameter)pv).Id == product.ValidityId;
            }

            internal PriceLevelParameter CreatePriceLevelParameter(string plId, string viaTitle, bool combinePriceLevelAndVia, IImage defaultImage, ProductParameterApp productParameter)
            {
                // The title comes from the service's price level title helper rather than directly
                // from the resource cache as in the other Create methods.
                string title = service.GetPriceLevelTitle(plId, tariffId, ppTariff);
                // A null priceLevel only removes icons and explanation; the parameter keeps plId
                // and the helper's title.
                PriceLevelValueType priceLevel = ppTariff.Parameters.PriceLevels.FirstOrDefault(pl => pl.Id == plId);
                PriceLevelParameter parameter = new PriceLevelParameter(plId, title);

                string iconName = priceLevel?.Images?.NamedRessource?.FirstOrDefault(pl => pl.Name == NamedRessourceName.Icon)?.Res.Value;
                service._commonProductPresentationUtil.GetImageEnum(iconName, out IImage icon);

                string inactiveIconName = priceLevel?.Images?.NamedRessource?.FirstOrDefault(pl => pl.Name == NamedRessourceName.InactiveIcon)?.Res.Value;
                // The inactive icon has no default fallback and is assigned only when the tariff
                // names one.
                service._commonProductPresentationUtil.GetImageEnum(inactiveIconName, out IImage inactiveIcon);

                string explanationKey = priceLevel?.TextElements?.NamedRessource?.FirstOrDefault(pl => pl.Name == NamedRessourceName.Explanation)?.Res?.Value;
                parameter.Explanation = service._commonProductPresentationUtil.GetTextResource(service._coreApp, explanationKey, tariffId);

                if (icon != null)
                {
                    parameter.PriceLevelIcon = icon;
                }
                else if (defaultImage != null)
                {
                    parameter.PriceLevelIcon = defaultImage;
                }
                if (inactiveIcon != null)
                {
                    parameter.InactivePriceLevelIcon = inactiveIcon;
                }

                // Wrapping needs both a non-blank viaTitle and Via among the extension's
                // displayable parameter types. A viaTitle of " " or a missing Via type returns the
                // plain price level parameter.
                if (!string.IsNullOrWhiteSpace(viaTitle) && service.ProductServiceExtension.DisplayableProductParameterTypes.Contains(ParamOnScreenTypeType.Via))
                {
                    // The via title is built from the price level's own id and title, with
                    // combinePriceLevelAndVia and productParameter passed on to decide how they
                    // merge.
                    string combinedViaTitle = service.CreateViaTitle(viaTitle, tariffId, tariffVersion, combinePriceLevelAndVia, parameter.Id, parameter.Title, productParameter);
                    // Because the declared return type is PriceLevelParameter, the ViaParameter is
                    // returned through that type and callers see it as a price level.
                    return new ViaParameter(parameter, combinedViaTitle);
                }
                return parameter;
            }

            internal bool IsCurrentPriceLevel(ParameterValueApp pv)
            {
                // A ViaParameter returned above also passes this cast, since it is assignable to
                // PriceLevelParameter.
                return ((PriceLevelParameter)pv).Id == product.PriceLevelId;
            }

            internal TariffClassParameter CreateTariffClassParameter(string tariffClassId, string currentGattungsId, string currentPriceLevelId, IImage defaultImage)
            {
                // Here ppTariff is null-checked again, so a missing tariff yields a null
                // tariffClass rather than an exception.
                TariffClassValueType tariffClass = ppTariff?.Parameters.TariffClasses.FirstOrDefault(tc => tc.Id == tariffClassId);
                ITextResource titleResource = service._commonProductPresentationUtil.GetTextResource(service._coreApp, tariffClass?.Title?.Value, tariffId);
                // As with validities, the price depends on the passed price level and gattung, not
                // on tariffClassId, and falls back to 0.0m.
                PricedProduct pricedProduct = service.GetProduct(currentPriceLevelId, currentGattungsId, tariffId, tariffVersion, null, null);
                decimal price = pricedProduct?.Price?.Amount ?? 0.0m;
                TariffClassParameter parameter = new TariffClassParameter(tariffClass?.Id, service._resourcesCacheService.GetResString(titleResource), price);

                string iconName = tariffClass?.Images?.NamedRessource?.FirstOrDefault(tc => tc.Name == NamedRessourceName.Icon)?.Res?.Value;
                service._commonProductPresentationUtil.GetImageEnum(iconName, out IImage icon);

                string explanationKey = tariffClass?.TextElements?.NamedRessource?.FirstOrDefault(tc => tc.Name == NamedRessourceName.Explanation)?.Res.Value;
                parameter.Explanation = service._commonProductPresentationUtil.GetTextResource(service._coreApp, explanationKey, tariffId);

                if (icon != null)
                {
                    parameter.TariffClassIcon = icon;
                }
                else if (defaultImage != null)
                {
                    parameter.TariffClassIcon = defaultImage;
                }
                return parameter;
            }

            internal bool IsCurrentTariffClass(ParameterValueApp pv)
            {
                // Compares against the TariffClassId of the chosen product.
                return ((TariffClassParameter)pv).Id == product.TariffClassId;
            }

            internal bool IsCurrentStartZoneList(ProductPresentationTariffTariffZonesList zl)
            {
                // Matches a zone list by name against the StartZoneList of the assigned price
                // level; an unset currentlyAssignedPriceLevel raises NullReferenceException.
                return zl.Name == currentlyAssignedPriceLevel.StartZoneList;
            }
        }
    }
}
