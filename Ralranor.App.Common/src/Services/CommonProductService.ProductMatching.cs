/*
 * Maps a product item's selected on-screen parameters onto a priced product reference of its
 * tariff and, optionally, onto a priced product returned by the web API. FindGattungPriceLevel
 * narrows the tariff's product list by each chosen parameter and by the product group's assigned
 * refs. When web API results are passed, it pairs a ref with the first web product of the same
 * tariff whose gattung, price level and via text agree, then writes gattung, price level, tariff,
 * version and ref id back into the item. GetProduct looks up a single priced product, either in
 * supplied web API results or in the full cached product list, and both methods rely on
 * CompareViaTitleWithWebApiProduct for via text matching. CreateStationParameter builds start or
 * destination parameter values.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Common.Services
{
   public partial class CommonProductService : ProductService, ICommonProductService
   {

      /// <summary>
      /// Mutates and returns the same productItem. Without webApiProducts the first tariff ref
      /// passing all filters is taken. With them, a ref is accepted only if it pairs with a web
      /// product of the item's tariff, so an otherwise matching ref is dropped when no web product
      /// agrees. When nothing is found, gattung, price level and ref id are cleared to empty
      /// strings, while tariff id and version keep their current values.
      /// </summary>
      private ProductItem FindGattungPriceLevel(ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null)
      {
         // Each id stays null when its parameter is not set; a null or blank id below disables
         // that filter rather than excluding products.
         string validityId = null;
         string gattungsId = null;
         string priceLevelId = null;
         string tariffClassId = null;
         string serviceClassId = null;
         string reductionId = null;

         var productGroupType = FindProductGroupType(productItem.ProductGroupId, productItem.TariffId, productItem.TariffVersion);

         // Only refs naming a priced product count here; entries carrying just a gattung id are
         // handled by the fallback below.
         IEnumerable<string> assignedProductRefs = productGroupType.AssignedProductRefs.Select(p => p.pricedProductId).Where(pRef => pRef != null);

         // Falls back to the first presentation tariff when none matches both id and version, so
         // the filters below still run against a product list.
         var ppTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == productItem.TariffId && t.Version == productItem.TariffVersion) ?? ProductPresentation.Tariffs.First();

         // When the group names no priced products directly, its refs are expanded into every
         // tariff product sharing one of their gattung ids; e.g. a group with gattungs G1 and G2
         // admits all products of G1 and G2. Distinct().ToList() removes duplicates and
         // materialises the lazy query once.
         if (!assignedProductRefs.Any())
         {
            var gattungen = productGroupType.AssignedProductRefs.Select(p => p.gattungId);
            foreach (string gattungId in gattungen)
            {
               IEnumerable<string> prdRefIds = ppTariff.Products
                  .Where(p => p.GattungId == gattungId)
                  .Select(t => t.Id);
               if (prdRefIds.Any())
                  assignedProductRefs = assignedProductRefs.Concat(prdRefIds);
            }
            assignedProductRefs = assignedProductRefs.Distinct().ToList();
         }

         // A set gives constant-time lookups in the last filter of both product queries.
         var assignedProductRefsList = new HashSet<string>(assignedProductRefs);

         // The via value comes from the Via parameter as a ViaParameter or PriceLevelParameter, or
         // else from a PriceLevel parameter's selected value when that value is a ViaParameter. It
         // serves both as a price level fallback and for via title matching.
         PriceLevelParameter viaParameter = productItem.GetParameter(ParamOnScreenTypeType.Via) as ViaParameter ??
            productItem.GetParameter(ParamOnScreenTypeType.Via) as PriceLevelParameter ??
            productItem.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.PriceLevel)?.SelectedValue as ViaParameter;

         // An explicit PriceLevel parameter wins over the via value when both exist.
         if (((PriceLevelParameter)productItem.GetParameter(ParamOnScreenTypeType.PriceLevel) ?? viaParameter) is PriceLevelParameter priceLevel)
         {
            priceLevelId = priceLevel.Id;
         }

         if (productItem.GetParameter(ParamOnScreenTypeType.Gattung) is GattungsParameter gattungsParameter)
         {
            gattungsId = gattungsParameter.Id;
         }

         if ((TariffClassParameter)productItem.GetParameter(ParamOnScreenTypeType.TariffClass) is TariffClassParameter tariffClass)
         {
            tariffClassId = tariffClass.Id;
         }

         if ((ServiceClassParameter)productItem.GetParameter(ParamOnScreenTypeType.ServiceClass) is ServiceClassParameter serviceClassParameter)
         {
            serviceClassId = serviceClassParameter.Id;
         }

         if ((ReductionParameter)productItem.GetParameter(ParamOnScreenTypeType.Reductions) is ReductionParameter reductionParameter)
         {
            reductionId = reductionParameter.Id;
         }

         if ((ValidityParameter)productItem.GetParameter(ParamOnScreenTypeType.Validity) is ValidityParameter validityParameter)
         {
            validityId = validityParameter.Id;
         }

         // Each filter treats a blank id as any value, so an item with no parameters set keeps
         // every assigned product of the tariff. The reduction filter also admits products with no
         // reduction type when the selected reduction is the tariff's default; e.g. choosing
         // default reduction R keeps products whose ReductionTypeId is R or null.
         List<PricedProductRefType> productRefs = ppTariff.Products
            .Where(p =>
            string.IsNullOrWhiteSpace(validityId) ||
            p.ValidityId == validityId)
         .Where(p =>
            string.IsNullOrWhiteSpace(priceLevelId) ||
            p.PriceLevelId == priceLevelId)
         .Where(p =>
            string.IsNullOrWhiteSpace(gattungsId) ||
            p.GattungId == gattungsId)
         .Where(p =>
            string.IsNullOrWhiteSpace(tariffClassId) ||
            p.TariffClassId == tariffClassId)
         .Where(p =>
            string.IsNullOrWhiteSpace(serviceClassId) ||
            p.ServiceClassId == serviceClassId)
         .Where(p =>
            string.IsNullOrWhiteSpace(reductionId) ||
            p.ReductionTypeId == reductionId ||
            ppTariff.Parameters.ReductionTypes.FirstOrDefault(rt => rt.DefaultSpecified && rt.Default && rt.Id == reductionId) != null && p.ReductionTypeId == null
            )
         .Where(p =>
            assignedProductRefsList.Contains(p.Id)
         ).ToList();


         // Ambiguity is only logged. The first suitable ref is still used below, so the order of
         // ppTariff.Products decides the outcome.
         if (productRefs?.Count > 1)
         {
            _coreApp.AppLog.Error("Mehr als ein Produkt gefunden GattungId:" + gattungsId + " PriceLevelId:" + priceLevelId + " ValidityId:" + validityId + " TariffClassId:" + tariffClassId + " ServiceClassId:" + serviceClassId + " ReductionId:" + reductionId);
         }

         // Blank or MinValue here means the item's current value is kept when fields are written
         // back.
         var priceLevelIdToSet = "";
         var tariffToSet = "";
         var versionToSet = DateTime.MinValue;
         PricedProductRefType productRef = null;

         if (webApiProducts != null)
         {

            foreach (PricedProduct webApiProduct in webApiProducts)
            {
               // Web products of other tariffs are skipped. The loop stops at the first web
               // product that pairs with a ref, so the order of the web products decides which one
               // is used.
               if (webApiProduct.Pv == productItem.TariffId)
               {
                  // These are the price levels that MatchingPriceLevels relates to the selected
                  // one for this tariff; they loosen the exact price level comparison.
                  IEnumerable<string> matchingPriceLevels = MatchingPriceLevels(priceLevelId, productItem.TariffId, productItem.TariffVersion);

                  // When the strict query found nothing, it is rerun with the price level filter
                  // widened to the related levels; e.g. with selected level A and related levels
                  // {A, B}, refs carrying B now pass. The rerun repeats for each same-tariff web
                  // product while the list stays empty.
                  if (productRefs?.Count == 0)
                  {
                     productRefs = ppTariff.Products
                                      .Where(p =>
                     string.IsNullOrWhiteSpace(validityId) ||
                     p.ValidityId == validityId)
                  .Where(p =>
                     string.IsNullOrWhiteSpace(priceLevelId) ||
                     p.PriceLevelId == priceLevelId ||
                     matchingPriceLevels.Contains(p.PriceLevelId))
                  .Where(p =>
                     string.IsNullOrWhiteSpace(gattungsId) ||
                     p.GattungId == gattungsId)
                  .Where(p =>
                     string.IsNullOrWhiteSpace(tariffClassId) ||
                     p.TariffClassId == tariffClassId)
                  .Where(p =>
                     string.IsNullOrWhiteSpace(serviceClassId) ||
                     p.ServiceClassId == serviceClassId)
                  .Where(p =>
                     string.IsNullOrWhiteSpace(reductionId) ||
                     p.ReductionTypeId == reductionId ||
                     ppTariff.Parameters.ReductionTypes.FirstOrDefault(rt => rt.DefaultSpecified && rt.Default && rt.Id == reductionId) != null && p.ReductionTypeId == null
                     )
                  .Where(p =>
                     assignedProductRefsList.Contains(p.Id)
                  ).ToList();
                  }

                  // A ref pairs with the web product when all of the following hold. Its gattung
                  // equals the web product's IdentExternal. Its price level equals the web price
                  // level or is related to the selected one, and a blank web price level accepts
                  // any. Finally, the via title matches or the via value's runtime type is exactly
                  // PriceLevelParameter.
                  PricedProductRefType product = productRefs.FirstOrDefault(p =>
                  {
                     return p.GattungId == webApiProduct.IdentExternal && (
                        string.IsNullOrWhiteSpace(webApiProduct.Price.PriceLevelIdent) ||
                        p.PriceLevelId == webApiProduct.Price.PriceLevelIdent ||
                        matchingPriceLevels.Contains(p.PriceLevelId)) && (
                        CompareViaTitleWithWebApiProduct(webApiProduct, viaParameter?.Title, productItem.TariffId, productItem.TariffVersion, ppTariff) ||
                        viaParameter.GetType() == typeof(PriceLevelParameter));
                  });

                  if (product != null)
                  {
                     productRef = product;
                     // The web product's price level is kept because it can differ from the ref's;
                     // a blank one falls back to the ref's level below.
                     priceLevelIdToSet = webApiProduct.Price.PriceLevelIdent;
                     productItem.TxIdent = webApiProduct.Relation?.TxIdent;
                     tariffToSet = webApiProduct.Pv;
                     versionToSet = webApiProduct.Tariffversion;
                     break;
                  }
               }
            }
         }
         else
         {
            productRef = productRefs?.FirstOrDefault();
         }
         if (productRef != null)
         {
            productItem.GattungId = productRef.GattungId;
            //Wenn im PriceLevel etwas anderes als im ProriceLevel drin stand (z.B StartStation abgelaufen, Winter z.B mit Via,Einzelticket fehlende Neuverkaufszeit)
            productItem.PriceLevelId = string.IsNullOrWhiteSpace(priceLevelIdToSet) ? productRef.PriceLevelId : priceLevelIdToSet;
            productItem.TariffId = string.IsNullOrWhiteSpace(tariffToSet) ? productItem.TariffId : tariffToSet;
            // Runs after TariffId is assigned, so GetPossibleTariffVersion resolves the web
            // product's version against the possibly replaced tariff id.
            productItem.TariffVersion = versionToSet == DateTime.MinValue ? productItem.TariffVersion : GetPossibleTariffVersion(productItem.TariffId, versionToSet);
            productItem.ProductRefId = productRef.Id;
         }
         else
         {
            productItem.GattungId = string.Empty;
            productItem.PriceLevelId = string.Empty;
            productItem.ProductRefId = string.Empty;
         }

         return productItem;
      }

      /// <summary>
      /// Returns a StartParameter or DestParameter for those two types and null for any other type.
      /// ZoneInsteadOfStation is set whenever no station is given, so a zone-only call yields a
      /// zone-based parameter.
      /// </summary>
      public ParameterValueApp CreateStationParameter(ProductParameterApp productParameter, Station station = null, TariffZone zone = null)
      {
         if (productParameter.Type == ParamOnScreenTypeType.Start || productParameter.Type == ParamOnScreenTypeType.Dest)
         {
            if (productParameter.Type == ParamOnScreenTypeType.Start)
            {
               return new StartParameter(_coreApp) { Station = station, TariffZone = zone, ZoneInsteadOfStation = station == null };
            }
            else
            {
               if (productParameter.Type == ParamOnScreenTypeType.Dest)
               {
                  return new DestParameter(_coreApp) { Station = station, TariffZone = zone, ZoneInsteadOfStation = station == null };
               }
            }
         }

         return null;
      }

      /// <summary>
      /// Finds one priced product for a gattung and price level. With webApiProducts, it searches
      /// those and also requires the tariff id and a matching via title. Otherwise it searches
      /// FullProductsList, but only when the cache database is enabled, and returns null when it is
      /// not.
      /// </summary>
      private PricedProduct GetProduct(string priceLevelId, string gattungId, string tariffId, DateTime tariffVersion, string viaTitle = null, IEnumerable<PricedProduct> webApiProducts = null)
      {
         if (webApiProducts != null)
         {
            // Unlike FindGattungPriceLevel, there is no fallback tariff here, so ppTariff is null
            // when id and version are not found.
            var ppTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
            IEnumerable<string> matchingPriceLevels = MatchingPriceLevels(priceLevelId, tariffId, tariffVersion);
            // A web product's price level passes when it is blank, equals the requested one, or
            // both it and the requested level lie in the related set; e.g. requested A with
            // related {A, B} accepts a web product at B. The query is lazy and is re-evaluated by
            // each Any, Count and FirstOrDefault call.
            var result = webApiProducts.Where(p =>
            {
               return p.IdentExternal == gattungId && p.Pv == tariffId && (
                  string.IsNullOrWhiteSpace(p.Price.PriceLevelIdent) ||
                  p.Price.PriceLevelIdent == priceLevelId ||
                  (matchingPriceLevels.Contains(priceLevelId) && matchingPriceLevels.Contains(p.Price.PriceLevelIdent)))
                  && CompareViaTitleWithWebApiProduct(p, viaTitle, tariffId, tariffVersion, ppTariff);
            }
            );

            if (!result.Any())
            {
               _coreApp.AppLog.Error("Kein Produkt gefunden (PriceLevel: " + priceLevelId + " Gattung: " + gattungId + ")");
            }

            // Several products are only logged when more than one web product carries exactly the
            // requested non-blank price level; extra matches reached through blank or related
            // levels go unreported. Either way, the first match is returned.
            if (result.Count() > 1 &&
               webApiProducts.Count(p =>
               p.IdentExternal == gattungId &&
               p.Pv == tariffId &&
               !string.IsNullOrWhiteSpace(p.Price.PriceLevelIdent) &&
               p.Price.PriceLevelIdent == priceLevelId) > 1)
            {
               _coreApp.AppLog.Error("Mehrere Produkte gefunden (PriceLevel: " + priceLevelId + " Gattung: " + gattungId + ")");
            }

            return result.FirstOrDefault();
         }
         else
         {
            if (_productServiceConfig.UseCacheDatabase)
            {
               IEnumerable<string> matchingPriceLevels = MatchingPriceLevels(priceLevelId, tariffId, tariffVersion);

               PriceLevelValueTypeMatchType? matchingPricelevel = GetMatchTypeForPriceLevelId(priceLevelId, tariffId, tariffVersion);

               // The cache search checks only gattung and price level, with no tariff or via
               // comparison; result is null only when FullProductsList is null.
               var result = FullProductsList?.Where(p =>
               {
                  return p.IdentExternal == gattungId && (
                     string.IsNullOrWhiteSpace(p.Price?.PriceLevelIdent) ||
                     p.Price.PriceLevelIdent == priceLevelId ||
                     (matchingPriceLevels.Contains(priceLevelId) && matchingPriceLevels.Contains(p.Price.PriceLevelIdent)));
               });

               // When the price level has a match type other than None, products without price
               // data are dropped from the cached results.
               if (matchingPricelevel != PriceLevelValueTypeMatchType.None)
               {
                  result = result?.Where(p => p.Price != null);
               }

               // An empty but non-null result is not logged here; FirstOrDefault then returns
               // null.
               if (result == null)
               {
                  _coreApp.AppLog.Error("Kein Produkt gefunden (PriceLevel: " + priceLevelId + " Gattung: " + gattungId + ")");
               }

               if (result != null && result.Count() > 1 && webApiProducts != null &&
                  webApiProducts.Count(p =>
                     p.IdentExternal == gattungId &&
                     p.Pv == tariffId &&
                     !string.IsNullOrWhiteSpace(p.Price.PriceLevelIdent) &&
                     p.Price.PriceLevelIdent == priceLevelId
                  ) > 1)
               {
                  _coreApp.AppLog.Error("Mehrere Produkte gefunden (PriceLevel: " + priceLevelId + " Gattung: " + gattungId + ")");
               }

               return result?.FirstOrDefault();
            }
            return null;
         }
      }

      /// <summary>
      /// Returns true when no via title is wanted. Otherwise it returns true when the web product's
      /// spatial validity text, via display text, via text or via tariff zone description equals
      /// the title, either raw or as composed by CreateViaTitle with the product's price level and
      /// its title. A null web product never matches.
      /// </summary>
      private bool CompareViaTitleWithWebApiProduct(PricedProduct webApiProduct, string viaTitle, string tariffId, DateTime tariffVersion, ProductPresentationTariff ppTariff)
      {
         if (webApiProduct == null) return false;

         // This title of the web product's price level within ppTariff is fed to CreateViaTitle,
         // so that composed titles can be compared.
         var priceLevelTitle = GetPriceLevelTitle(webApiProduct.Price?.PriceLevelIdent, tariffId, ppTariff);

         bool wpViaSpatialValidityText = webApiProduct.SpatialValidityText == viaTitle;
         // The composed variants are built from the display text, the via text and then the tariff
         // zone description; the || operator stops at the first one equal to viaTitle.
         bool wpDisplayTextViaText = CreateViaTitle(
            webApiProduct.Relation?.ViaText?.DisplayText,
            tariffId,
            tariffVersion,
            combinePriceLevelAndViaTitle: true,
            webApiProduct.Price.PriceLevelIdent,
            priceLevelTitle
         ) == viaTitle || CreateViaTitle(
            webApiProduct.Relation?.ViaText?.ViaText,
            tariffId,
            tariffVersion,
            combinePriceLevelAndViaTitle: true,
            webApiProduct.Price.PriceLevelIdent,
            priceLevelTitle
         ) == viaTitle || CreateViaTitle(
            webApiProduct.Relation?.Via?.Tariffzone?.Description,
            tariffId,
            tariffVersion,
            combinePriceLevelAndViaTitle: true,
            webApiProduct.Price.PriceLevelIdent,
            priceLevelTitle
         ) == viaTitle;
         bool wpRelation = webApiProduct.Relation?.ViaText?.DisplayText == viaTitle || webApiProduct.Relation?.ViaText?.ViaText == viaTitle || webApiProduct.Relation?.Via?.Tariffzone?.Description == viaTitle;

         // A null viaTitle accepts every non-null web product. This lets both callers match when
         // no via is selected, because they then pass a null title.
         return viaTitle == null || wpViaSpatialValidityText || wpDisplayTextViaText || wpRelation;
      }

   }
}
