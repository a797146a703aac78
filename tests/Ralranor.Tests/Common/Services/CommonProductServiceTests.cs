/*
 * Tests CommonProductService's pricing, relation group search and product classification against
 * one small tariff held in memory. Service builds each service by reflection over its one public
 * constructor. It passes a ProductServiceConfig, the Extension subclass, an Answering proxy for
 * every interface parameter and null for anything else. Those proxies answer
 * GetProductPresentation with the UTF-8 bytes of Tariff wrapped in a ProductPresentation element,
 * so every service reads the same tariff: P1 (level A, validity day) and P2 (level B, validity
 * week), both of Gattung G in group PG. Web builds the web-side PricedProduct records that
 * CalculatePrice and the relation search match against that tariff.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Xunit;
using ProductServiceExtension = Ralranor.App.Common.ProductPresentation.ProductServiceExtension;

namespace Ralranor.Tests.Common.Services
{
    public class CommonProductServiceTests
    {
        /// <summary>Answers GetProductPresentation with the test's presentation, AppLog with a log that drops
        /// everything, and every other call with a default.</summary>
        public class Answering : DispatchProxy
        {
            /// <summary>
            /// Proxy sets this right after creating the proxy; the AppLog proxy is made with null
            /// here.
            /// </summary>
            public byte[] Presentation;

            /// <summary>
            /// Dispatch goes by method name only, so every overload named GetProductPresentation
            /// gets the same bytes whatever its arguments. Value-type returns get a default
            /// instance such as false or 0, because the proxy would fail unboxing a null for them.
            /// Reference types, Task included, get null.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args) =>
                targetMethod.Name == "GetProductPresentation" ? Presentation
                : targetMethod.Name == "get_AppLog" ? Proxy(targetMethod.ReturnType, null)
                : targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }

        /// <summary>
        /// Shows only Validity, PriceLevel and Gattung parameters. Every station check passes, no
        /// stations are limited, and EvaluateStation hands back the price level unchanged, so
        /// station logic never moves the level under test.
        /// </summary>
        private class Extension : ProductServiceExtension
        {
            public override List<ParamOnScreenTypeType> DisplayableProductParameterTypes =>
                new List<ParamOnScreenTypeType> { ParamOnScreenTypeType.Validity, ParamOnScreenTypeType.PriceLevel, ParamOnScreenTypeType.Gattung };
            public override List<string> CreateLimitedStationsList(string productItemPriceLevelId) => new List<string>();
            public override bool CheckStationPriceLevelAffiliation(StartParameter startParameter, string priceLevelId) => true;
            public override Task<string> EvaluateStation(ProductGroupType productGroupType, StartParameter startParameter, ProductItem productItem, string priceLevelId, ICommonProductService productService) => Task.FromResult(priceLevelId);
        }

        /// <summary>
        /// The tariff version passed to every lookup; it equals the Version attribute of Tariff.
        /// </summary>
        private static readonly DateTime V1 = new DateTime(2024, 1, 1);

        /// <summary>
        /// Only level A is declared under PriceLevels, while P2 refers to level B. The
        /// ParamOnScreen Pos values order the parameters as Gattung, Validity, PriceLevel, which is
        /// the order the classification test expects.
        /// </summary>
        private const string Tariff =
            "<Tariff Id=\"T1\" Version=\"2024-01-01T00:00:00\"><Parameters>" +
            "<Validities><Validity Id=\"day\"/><Validity Id=\"week\"/></Validities>" +
            "<PriceLevels><PriceLevel Id=\"A\" MatchType=\"SingleMatch\"/></PriceLevels><Gattungen><Gattung Id=\"G\"/></Gattungen></Parameters>" +
            "<Products><PricedProduct Id=\"P1\" GattungId=\"G\" PriceLevelId=\"A\" ValidityId=\"day\"/><PricedProduct Id=\"P2\" GattungId=\"G\" PriceLevelId=\"B\" ValidityId=\"week\"/></Products>" +
            "<ProductGroups><ProductGroup Id=\"PG\"><Title>group</Title><AssignedProductRefs><ProductRef pricedProductId=\"P1\"/><ProductRef pricedProductId=\"P2\"/></AssignedProductRefs><ParametersOnScreen>" +
            "<ParamOnScreen Type=\"Gattung\" Pos=\"1\"><Title>g</Title></ParamOnScreen><ParamOnScreen Type=\"Validity\" Pos=\"2\"><Title>v</Title></ParamOnScreen>" +
            "<ParamOnScreen Type=\"PriceLevel\" Pos=\"3\"><Title>p</Title></ParamOnScreen></ParametersOnScreen></ProductGroup></ProductGroups></Tariff>";

        /// <summary>
        /// The default "&lt;Groups/&gt;" gives a presentation with no group list; the relation
        /// search test passes a group that refers to PG in tariff T1.
        /// </summary>
        private static CommonProductService Service(string groups = "<Groups/>")
        {
            var presentation = Encoding.UTF8.GetBytes("<ProductPresentation>" + groups + "<Tariffs>" + Tariff + "</Tariffs></ProductPresentation>");
            var config = new ProductServiceConfig(false, false, false, 0, false);
            // Single throws as soon as the service has a second public constructor.
            var ctor = typeof(CommonProductService).GetConstructors().Single();
            // Parameters are matched by declared type, so the extension parameter must be declared
            // as ProductServiceExtension to receive Extension.
            var args = ctor.GetParameters().Select(p =>
                p.ParameterType == typeof(ProductServiceConfig) ? config
                : p.ParameterType == typeof(ProductServiceExtension) ? new Extension()
                : p.ParameterType.IsInterface ? Proxy(p.ParameterType, presentation) : null).ToArray();
            return (CommonProductService)ctor.Invoke(args);
        }

        private static object Proxy(Type type, byte[] presentation)
        {
            // The created object derives from Answering and implements type, so the cast on the
            // next line always succeeds.
            var proxy = DispatchProxy.Create(type, typeof(Answering));
            ((Answering)proxy).Presentation = presentation;
            return proxy;
        }

        /// <summary>
        /// IdentExternal carries the Gattung id and Pv the tariff id, which is how the service ties
        /// a web product to a tariff product.
        /// </summary>
        private static PricedProduct Web(string gattungId, string priceLevelId, decimal amount) =>
            new PricedProduct { IdentExternal = gattungId, Pv = "T1", Price = new Price { PriceLevelIdent = priceLevelId, Amount = amount } };

        [Fact]
        public async Task PriceIsThatOfTheWebProductOfTheGattungAtThePriceLevel()
        {
            var web = new[] { Web("G", "A", 2.5m), Web("G", "B", 4m), Web("H", "B", 9m) };

            // Only G at level B matches: 2.5 belongs to level A and 9 to Gattung H, so the price
            // is 4. Gattung X matches nothing and gives 0.
            Assert.Equal(4m, await Service().CalculatePrice("G", "B", "T1", V1, null, web));
            Assert.Equal(0m, await Service().CalculatePrice("X", "B", "T1", V1, null, web));
        }

        [Fact]
        public async Task PriceAtAMatchingLevelIsThatOfTheWebProductAtThatLevel()
        {
            // The level-A product is listed second, so this checks that the match goes by level
            // and not by position.
            var web = new[] { Web("G", "B", 4m), Web("G", "A", 2.5m) };

            Assert.Equal(2.5m, await Service().CalculatePrice("G", "A", "T1", V1, null, web));
        }

        // A relation search with an empty product filter finds the same groups as one without a filter.
        [Fact]
        public async Task ARelationSearchWithAnEmptyFilterFindsTheGroupsOfTheUnfilteredSearch()
        {
            var service = Service("<Groups><Group Pos=\"1\" Type=\"Default\"><ProductGroupRefs><ProductGroupRef TariffId=\"T1\" Pos=\"1\">PG</ProductGroupRef></ProductGroupRefs></Group></Groups>");
            var web = new[] { new PricedProduct { IdentExternal = "G", Pv = "T1", Tariffversion = V1, Price = new Price { PriceLevelIdent = "A", Amount = 2.5m } } };

            var unfiltered = await service.GetAllAvailableProductGroups(relationProducts: web);
            // An empty filter list, not null, is compared with the unfiltered search.
            var emptyFilter = await service.GetAllAvailableProductGroups(relationProducts: web, filter: new List<(ProductGroupType, string, DateTime)>());

            // Item2 holds the groups found under the single group entry; each carries its
            // productGroupType.
            Assert.Equal("PG", unfiltered.Single().Item2.Single().productGroupType.Id);
            Assert.Equal("PG", emptyFilter.Single().Item2.Single().productGroupType.Id);
        }

        [Fact]
        public async Task ClassificationPreselectsTheValuesOfTheFoundProduct()
        {
            // Gattung G at level B leads to P2, whose validity is week.
            var item = await Service().FindProductItemClassification("PG", "G", "B", "T1", V1);

            Assert.Equal(new[] { ParamOnScreenTypeType.Gattung, ParamOnScreenTypeType.Validity, ParamOnScreenTypeType.PriceLevel }, item.Parameters.Select(p => p.Type));
            Assert.Equal("P2", item.ProductRefId);
            Assert.Equal("week", ((ValidityParameter)item.GetParameter(ParamOnScreenTypeType.Validity)).Id);
            Assert.Equal("B", ((PriceLevelParameter)item.GetParameter(ParamOnScreenTypeType.PriceLevel)).Id);
        }

        [Fact]
        public async Task ClassificationOfAnUnknownGroupGivesTheItemWithoutParameters()
        {
            // No group is named NONE, so no ParamOnScreen list applies; the product is still found
            // by Gattung G and level A.
            var item = await Service().FindProductItemClassification("NONE", "G", "A", "T1", V1);

            Assert.Equal("P1", item.ProductRefId);
            Assert.Empty(item.Parameters);
        }

        [Fact]
        public async Task ChoosingAnotherValidityMovesTheItemToThatProductAndItsPriceLevel()
        {
            var service = Service();
            var item = await service.FindProductItemClassification("PG", "G", "B", "T1", V1);
            var validity = item.Parameters.Single(p => p.Type == ParamOnScreenTypeType.Validity);
            // Validity day belongs only to P1, so re-evaluating must leave P2.
            validity.SelectedValue = validity.PossibleValues.OfType<ValidityParameter>().Single(v => v.Id == "day");

            (item, _) = await service.ReEvaluateProductItem(validity, item, service.ProductPresentation.Tariffs[0].ProductGroups[0]);

            // The item takes P1 and P1's level A, both as its own PriceLevelId and as the
            // PriceLevel parameter.
            Assert.Equal("P1", item.ProductRefId);
            Assert.Equal("A", item.PriceLevelId);
            Assert.Equal("A", ((PriceLevelParameter)item.GetParameter(ParamOnScreenTypeType.PriceLevel)).Id);
            Assert.False(item.CanBeBoughtOrActivated);
        }
    }
}
