/*
 * Helpers on the partial product service that look up tariff data in ProductPresentation to
 * resolve texts and images, and that build and adjust begin and return date parameters and
 * on-screen parameter lists. Most lookups first find the tariff whose id and version both match,
 * then search inside it, and return null when any step finds nothing. GetPricedProductNameEnum and
 * CreateBeginParameterWithValidity instead fall back to the first tariff. UpdateBeginParameter
 * computes MinDate, SelectedDate and MaxDate from the server time unless the user has already
 * chosen a date, and then always calls UpdateReturnDateParameter so the return date never lies
 * before the begin date. The interface members at the end forward to the base ProductService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.VasWebApi.Models;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using BeginParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.BeginParameter;
using ProductItem = Ralranor.App.Common.ProductPresentation.ProductParameter.ProductItem;
using ReturnDateParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.ReturnDateParameter;

namespace Ralranor.App.Common.Services
{
    /// <summary>
    /// Die ProductService-Klasse ist der Übergabepunkt von den Ticket Shop Modellen zur Benutzeroberfläche.
    /// Die Klasse ist für Methoden mit der Bezeichnung "Create" und "Update" zuständig.
    /// Sie legt die Produkte und die Suchparameter für die Benutzeroberfläche an.
    /// </summary>
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Hilfsfunktion zur einfacheren Ermittlung von Preistaifeln, die auf verschiedene Arten als
        /// sequence bzw. string-Werte gefordert werden.
        /// </summary>
        /// <returns>Den durch IResourcesCacheService übersetzten String</returns>
        private string GetPriceLevelTitle(string priceLevelId, string tariffId, ProductPresentationTariff ppTariff)
        {
            // Looks up the price level by id in the tariff's parameters. If no level matches, the
            // null-conditional chain passes a null title to GetTextResource.
            PriceLevelValueType priceLevelValueType =
                ppTariff.Parameters.PriceLevels.FirstOrDefault(pl => pl.Id == priceLevelId);
            ITextResource priceLevelTitle =
                _commonProductPresentationUtil.GetTextResource(_coreApp, priceLevelValueType?.Title?.Value, tariffId);
            // The resolved text resource is turned into a display string by the resources cache
            // service.
            return _resourcesCacheService.GetTariffResString(priceLevelTitle);
        }

        /// <summary>
        /// Returns the small image of a product group. The result is null when the tariff with this
        /// exact id and version, the group, its small image entry or the image mapping is missing.
        /// </summary>
        public IImage GetProductSmallImage(string productGroupId, string tariffId, DateTime tariffVersion)
        {
            // suche in den Produktparametern das zugehörige kleine Produktbild
            ProductPresentationTariff ppTariff = ProductPresentation.Tariffs.FirstOrDefault(t =>
                t.Id == tariffId &&
                t.Version == tariffVersion);
            ProductGroupType productGroupType =
                ppTariff?.ProductGroups.FirstOrDefault(p => p.Id == productGroupId);

            RessourceMapTypeNamedRessource smallImage = productGroupType?.Images?.NamedRessource
                ?.FirstOrDefault(n => n.Name == NamedRessourceName.ProductImageSmall);

            // The bool result of GetImageEnum decides the outcome, so a resource name with no
            // known image still yields null.
            if (smallImage != null && _commonProductPresentationUtil.GetImageEnum(smallImage.Res.Value, out IImage image))
            {
                return image;
            }
            return null;
        }

        /// <summary>
        /// Resolves the ticket info text of the priced product that matches the item's tariff,
        /// Gattung id and price level.
        /// </summary>
        public ITextResource FindTicketInfo(ProductGroupType productGroupType, ProductItem productItem)
        {
            ProductPresentationTariff ppTariff = ProductPresentation.Tariffs.FirstOrDefault(t =>
                t.Id == productItem.TariffId &&
                t.Version == productItem.TariffVersion);
            // A blank PriceLevelId on the item accepts any price level. Otherwise a product
            // matches on an equal id or on one of the ids from MatchingPriceLevels. Because of
            // short-circuiting, MatchingPriceLevels is only evaluated for candidates whose level
            // is not an exact match.
            PricedProductRefType pricedProduct = ppTariff?.Products?.FirstOrDefault(p => p.GattungId == productItem.GattungId
                && (string.IsNullOrWhiteSpace(productItem.PriceLevelId)
                    || p.PriceLevelId == productItem.PriceLevelId
                    || MatchingPriceLevels(productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion).Contains(p.PriceLevelId)));

            if (pricedProduct?.TextElements?.NamedRessource != null)
            {
                // Only the first entry named TicketInfo is used and any later ones are ignored.
                foreach (RessourceMapTypeNamedRessource namedRessource in pricedProduct.TextElements.NamedRessource)
                {
                    if (namedRessource.Name == NamedRessourceName.TicketInfo)
                    {
                        return _commonProductPresentationUtil.GetTextResource(_coreApp, namedRessource.Res.Value, productItem.TariffId);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves the product group's title as a text resource. It returns null when the tariff
        /// or the group cannot be found.
        /// </summary>
        public ITextResource GetProductNameEnum(string productGroupId, string tariffId, DateTime tariffVersion)
        {
            ProductPresentationTariff ppTariff = ProductPresentation.Tariffs.FirstOrDefault(t =>
                t.Id == tariffId &&
                t.Version == tariffVersion);
            ProductGroupType productGroupType =
                ppTariff?.ProductGroups.FirstOrDefault(p => p.Id == productGroupId);
            if (productGroupType != null)
            {
                ITextResource productName = _commonProductPresentationUtil.GetTextResource(
                    _coreApp,
                    productGroupType.Title.Value,
                    tariffId);

                if (productName != null)
                {
                    return productName;
                }
            }
            return null;
        }

        /// <summary>
        /// If no tariff matches both id and version, the first tariff is used. First throws
        /// InvalidOperationException when Tariffs is empty.
        /// </summary>
        public ITextResource GetPricedProductNameEnum(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            ProductPresentationTariff ppTariff = ProductPresentation.Tariffs.FirstOrDefault(t =>
                t.Id == tariffId &&
                t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();
            // The first attempt needs both the Gattung id and the price level, and a blank
            // priceLevelId matches any level. For example, Gattung "A" with level "2" finds the
            // product with A/2 if one exists.
            string productName =
                ppTariff.Products.FirstOrDefault(p => p.GattungId == gattungId
                    && (string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId))?.Name;
            // If no named product matched, the search is repeated on the Gattung id alone and the
            // price level is ignored, so A/2 falls back to the first product with Gattung A.
            if (string.IsNullOrWhiteSpace(productName))
            {
                productName = ppTariff.Products.FirstOrDefault(p => p.GattungId == gattungId)?.Name;
            }

            // productName can still be null here when neither search found a product, and it is
            // passed on unchanged.
            ITextResource textResource = _commonProductPresentationUtil.GetTextResource(_coreApp, productName, tariffId);
            if (textResource != null)
            {
                return textResource;
            }
            return null;
        }

        /// <summary>
        /// Date computations run only while UserSelection is false, so a date the user picked is
        /// kept. The return date is realigned in every case.
        /// </summary>
        public BeginParameter UpdateBeginParameter(BeginParameter beginParameter, ProductItem productItem, DateTime? date = null)
        {
            if (!beginParameter.UserSelection)
            {
                // Without RequestStartsOnFirst, MinDate is the current server time including its
                // time of day. A given date is taken without checking it against MinDate.
                if (!beginParameter.RequestStartsOnFirst)
                {
                    beginParameter.MinDate = _timeService.CurrentServerTime;
                    if (date != null)
                    {
                        beginParameter.SelectedDate = date.Value;
                    }

                    beginParameter.UserSelection = false;
                }
                else
                {
                    // Captured once for the truncations below; the Day and Week cases read the
                    // server time again.
                    DateTime serverTime = _timeService.CurrentServerTime;
                    switch (beginParameter.TimeUnit)
                    {
                        case Module.PurchaseConfiguration.TimeUnitType.Day:

                            // MinDate keeps the time of day here, so a given date is only taken if
                            // it is strictly later than this moment.
                            beginParameter.MinDate = _timeService.CurrentServerTime;
                            if (date != null && date.Value > beginParameter.MinDate)
                            {
                                beginParameter.SelectedDate = date.Value;
                            }

                            break;

                        case Module.PurchaseConfiguration.TimeUnitType.Month:
                            // A count of -1 takes the simple branch, where MinDate is midnight of
                            // the current server day.
                            if (beginParameter.MinimumRestValidityCount == -1)
                            {
                                beginParameter.MinDate = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day);
                                if (date != null && date.Value > beginParameter.MinDate)
                                {
                                    beginParameter.SelectedDate = date.Value;
                                }
                            }
                            else
                            {
                                // geschachtelte Abfrage, aber notwendig
                                var newDate = serverTime.AddDays(beginParameter.MinimumRestValidityCount);
                                // Example: with the server time on the 25th of a 30-day month and
                                // a count of 10, newDate falls in the next month, so MinDate
                                // becomes the 1st of that month. With a count of 3 it stays in the
                                // current month, and MinDate is today's midnight.
                                if (serverTime.Month != newDate.Month)
                                {
                                    DateTime minStartDate = new DateTime(newDate.Year, newDate.Month, 1);
                                    beginParameter.MinDate = minStartDate;
                                    if (date != null && date.Value > beginParameter.MinDate)
                                    {
                                        // SelectedDate becomes minStartDate and not the given
                                        // date. The given date only triggers the assignment when
                                        // it is later than MinDate.
                                        beginParameter.SelectedDate = minStartDate;
                                    }
                                }
                                else
                                {
                                    beginParameter.MinDate = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day);
                                    if (date != null && date.Value > beginParameter.MinDate)
                                    {
                                        // As above, a later given date sets SelectedDate to
                                        // MinDate rather than to the given date itself.
                                        beginParameter.SelectedDate = beginParameter.MinDate;
                                    }
                                }
                            }
                            break;

                        case Module.PurchaseConfiguration.TimeUnitType.Week:
                            // MinDate becomes the start of the current week, with Monday as its
                            // first day, via the StartOfCurrentWeek extension.
                            beginParameter.MinDate = _timeService.CurrentServerTime.StartOfCurrentWeek(DayOfWeek.Monday);
                            if (date != null && date.Value > beginParameter.MinDate)
                            {
                                beginParameter.SelectedDate = date.Value;
                            }
                            break;

                        case Module.PurchaseConfiguration.TimeUnitType.Hour:
                            // Truncates to the full hour, so 14:37:20 becomes 14:00:00.
                            beginParameter.MinDate = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, serverTime.Hour, 0, 0);
                            if (date != null && date.Value > beginParameter.MinDate)
                            {
                                beginParameter.SelectedDate = date.Value;
                            }
                            break;

                        case Module.PurchaseConfiguration.TimeUnitType.Minute:
                            // Truncates to the full minute, so 14:37:20 becomes 14:37:00.
                            beginParameter.MinDate = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, serverTime.Hour, serverTime.Minute, 0);
                            if (date != null && date.Value > beginParameter.MinDate)
                            {
                                beginParameter.SelectedDate = date.Value;
                            }
                            break;
                        default:
                            // Any other TimeUnit throws, so a parameter with RequestStartsOnFirst
                            // must use one of the five units handled above.
                            throw new ArgumentOutOfRangeException();
                    }

                    beginParameter.UserSelection = false;
                }

                //Überprüfung und ggf. Korrektur des SelectedDate gegen die PreSellingRules begins

                if (beginParameter.PreSellingRules.Count > 0)
                {
                    // Only the first rule is applied, and any further rules in the list have no
                    // effect here.
                    PreSellingRules preSellingRule = beginParameter.PreSellingRules.FirstOrDefault();

                    if (preSellingRule != null)
                    {

                        // Keeps the selected calendar day but replaces its time of day with the
                        // rule's ValidBegin time. For example, 10:15 with a ValidBegin of 06:00:00
                        // becomes 06:00 on the same day. Milliseconds are dropped.
                        DateTime selectedDate = new DateTime(beginParameter.SelectedDate.Year, beginParameter.SelectedDate.Month, beginParameter.SelectedDate.Day, preSellingRule.ValidBegin.Hour, preSellingRule.ValidBegin.Minute, preSellingRule.ValidBegin.Second);

                        beginParameter.SelectedDate = selectedDate;

                    }
                }


                //Überprüfung und ggf. Korrektur des SelectedDate gegen die PreSellingRules ends

                var serverItmeNow = _timeService.CurrentServerTime;

                // MaxDate comes from BeginParameter.PrepareMaxDate, using a fresh read of the
                // server time.
                beginParameter.MaxDate = beginParameter.PrepareMaxDate(serverItmeNow);
            }

            // This runs even when UserSelection is true, so the return date always follows the
            // current begin date.
            UpdateReturnDateParameter(beginParameter, productItem);

            return beginParameter;
        }





        /// <summary>
        /// Adjusts the item's return date parameter when it is a ReturnDateParameter; otherwise the
        /// method returns null. MaxDate is prepared from today's date and cut to a whole day.
        /// </summary>
        public ReturnDateParameter UpdateReturnDateParameter(BeginParameter beginParameter, ProductItem productItem)
        {
            if (productItem.GetParameter(ParamOnScreenTypeType.ReturnDate) is ReturnDateParameter returnDateParameter)
            {
                // Only the date part is used, so both the max date computation and the comparisons
                // below work on whole days.
                DateTime now = _timeService.CurrentServerTime.Date;
                // Korrektur um eine OneDay-Fahrkarte möglich zu machen
                returnDateParameter.MaxDate = returnDateParameter.PrepareMaxDate(now).Date;



                // Only whole days are compared. A return on the same day as the begin is kept, and
                // an earlier return day is raised to the begin day.
                if (beginParameter.SelectedDate.Date > returnDateParameter.SelectedDate.Date)
                {
                    returnDateParameter.SelectedDate = beginParameter.SelectedDate.Date;
                }
                // MinDate is always the begin day, so the picker cannot offer a return date before
                // the begin.
                returnDateParameter.MinDate = beginParameter.SelectedDate.Date;
                return returnDateParameter;
            }

            return null;
        }

        /// <summary>
        /// Builds a begin parameter from the validity's PurchaseInAdvance settings. It returns null
        /// when the validity is unknown or has no PurchaseInAdvance.
        /// </summary>
        public BeginParameter CreateBeginParameterWithValidity(string validityId, string tariffId, DateTime tariffVersion)
        {
            ProductPresentationTariff ppTariff = ProductPresentation.Tariffs.FirstOrDefault(t =>
                t.Id == tariffId &&
                t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();
            ValidityValueType validityMaxCount = ppTariff?.Parameters.Validities.FirstOrDefault(v => v.Id == validityId);
            if (validityMaxCount?.PurchaseInAdvance != null)
            {
                var parameter = new BeginParameter(_coreApp, validityMaxCount.PurchaseInAdvance.MaxCount,
                    validityMaxCount.PurchaseInAdvance.TimeUnit, validityMaxCount.PurchaseInAdvance.RequestUnit, validityMaxCount.PurchaseInAdvance.RequestStartsOnFirst);

                // The minimum rest validity is copied onto the parameter, and its MaxCount is
                // later added to the server time as a number of days.
                if (validityMaxCount.MinimumRestValidity != null)
                {

                    parameter.MinimumRestValidityUnit = validityMaxCount.MinimumRestValidity.TimeUnit;
                    parameter.MinimumRestValidityCount = validityMaxCount.MinimumRestValidity.MaxCount;

                    if (parameter.RequestStartsOnFirst)
                    {
                        // Only a Month request unit with RequestStartsOnFirst gets a precomputed
                        // start, using the same month-crossing rule as UpdateBeginParameter. The
                        // same-month branch keeps the server time of day rather than midnight.
                        if (parameter.RequestUnit == Module.PurchaseConfiguration.TimeUnitType.Month)
                        {
                            var serverTime = _timeService.CurrentServerTime;
                            var newDate = serverTime.AddDays(parameter.MinimumRestValidityCount);
                            if (serverTime.Month != newDate.Month)
                            {
                                DateTime minStartDate = new DateTime(newDate.Year, newDate.Month, 1);
                                parameter.MinDate = minStartDate;
                                // Unlike the later update, this path also presets SelectedDate to
                                // the first of the following month.
                                parameter.SelectedDate = minStartDate;
                            }
                            else
                            {
                                parameter.MinDate = serverTime;
                            }
                        }
                    }
                }

                // Every PurchaseNotAllowed rule is converted and appended in order, but
                // UpdateBeginParameter reads only the first one.
                if (validityMaxCount.PurchaseNotAllowed != null)
                {
                    foreach (ValidityValueTypePurchaseNotAllowedRule purchaseNotAllowed in validityMaxCount.PurchaseNotAllowed)
                    {
                        PreSellingRules preSellingRule = ProductPresentationConverter.ConvertPurchaseNotAllowed(
                            purchaseNotAllowed);
                        parameter.PreSellingRules.Add(preSellingRule);
                    }
                }

                return parameter;
            }
            return null;
        }

        /// <summary>
        /// Creates one app parameter for each ParametersOnScreen entry and, when configured,
        /// appends a ticket holder parameter.
        /// </summary>
        public override IEnumerable<IProductParameter> CreateParameters(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion)
        {
            var productParameters = new List<IProductParameterApp>();

            foreach (ParamOnScreenType paramOnScreenType in productGroupType.ParametersOnScreen)
            {
                ParamOnScreenTypeType paramOnScreenTypeType = paramOnScreenType.Type;
                ITextResource textResource = _commonProductPresentationUtil.GetTextResource(_coreApp, paramOnScreenType.Title?.Value, tariffId);

                RessourceMapTypeNamedRessource imageName = paramOnScreenType.Images?.NamedRessource?.FirstOrDefault(d => d.Name == NamedRessourceName.ProductImageSmall);
                string resourse = imageName?.Res?.Value;
                // The bool result is not checked, and imageSource is passed on with whatever out
                // value GetImageEnum leaves.
                _commonProductPresentationUtil.GetImageEnum(resourse, out IImage imageSource);

                string preferenceValue = null;

                // An empty or whitespace Default counts as no preference, so preferenceValue stays
                // null.
                if (!string.IsNullOrWhiteSpace(paramOnScreenType.Default))
                {
                    preferenceValue = paramOnScreenType.Default;
                }

                var productParameter = new ProductParameterApp(paramOnScreenTypeType, paramOnScreenType.Pos, textResource, imageSource, preferenceValue);
                productParameters.Add(productParameter);
            }

            if (_productServiceConfig.HasTicketHolderParameter && _productServiceConfig.GetTicketHolderConfig != null)
            {
                // Current max position from parameters
                int parameterPosition = productParameters.Max(parameter => parameter.Position) + 1;
                var productParameter = new ProductParameterApp(
                    ParamOnScreenTypeType.TicketHolder,
                    parameterPosition,
                    Module.Ticketing.Text.TICKET_HOLDER_DESCRIPTION,
                    null,
                    null);
                productParameters.Add(productParameter);
            }

            return productParameters;
        }

        #region ICommonProductService

        /// <summary>
        /// These explicit interface members forward to the base ProductService, which exposes the
        /// base behaviour through ICommonProductService.
        /// </summary>
        void ICommonProductService.ReloadTicketShop()
        {
            base.ReloadTicketShop();
        }

        event EventHandler ICommonProductService.OnReloadTicketShop
        {
            // Subscriptions pass straight through to the base class event.
            add => OnReloadTicketShop += value;
            remove => OnReloadTicketShop -= value;
        }

        IEnumerable<(ProductPresentationGroup productPresentationGroup, List<PricedProduct> pricedProducts)> ICommonProductService.CreateProductPresentationGroups(IEnumerable<PricedProduct> productFilter, bool includeMultitrip, bool includeRecent, DateTime? travelDate)
        {
            return base.CreateProductPresentationGroups(productFilter, includeMultitrip, includeRecent, travelDate);
        }

        Task<IEnumerable<(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion)>> ICommonProductService.CreateProductPresentationProducts(ProductPresentationGroup productPresentationGroup)
        {
            return base.CreateProductPresentationProducts(productPresentationGroup);
        }

        #endregion

    }
}
