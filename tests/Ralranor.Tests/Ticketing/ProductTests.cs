/*
 * Runs ProductService against a product presentation XML built in memory: Tariff builds one tariff
 * fragment, and Service wraps the fragments in a document that the content provider returns as
 * bytes. The first group of tests checks tariff version resolution, price level matching,
 * purchase-in-advance windows, product validation, Gattung filtering and on-screen parameter
 * creation against that parsed document. The last three tests check standalone types:
 * ProductParameter selection, BeginParameter range handling and the conversion of a
 * purchase-not-allowed rule. Every tariff has the Id T1 and the same price levels, so lookups
 * differ only in version, products, validities and groups.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Sqlite.Database;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Xunit;

namespace Ralranor.Tests.Ticketing
{
    public class ProductTests
    {
        /// <summary>
        /// Declares one price level per match type, and every tariff shares it. R aggregates A and
        /// B. L1 and W1 carry the match types L and W, which the Gattung filter test relies on.
        /// </summary>
        private const string Levels = "<PriceLevel Id=\"E\" MatchType=\"ExactMatch\"/><PriceLevel Id=\"R\" MatchType=\"RangeMatch\"><AggregatedPriceLevels>A,B</AggregatedPriceLevels></PriceLevel>" +
                                      "<PriceLevel Id=\"S\" MatchType=\"SingleMatch\"/><PriceLevel Id=\"L1\" MatchType=\"L\"/><PriceLevel Id=\"W1\" MatchType=\"W\"/>";

        /// <summary>
        /// Only the database proxy, the config and the content provider are supplied, and the other
        /// dependencies are null, so only behaviour that reads the presentation is exercised. The
        /// tests that pass ticketHolder as true expect a TICKET_HOLDER_DESCRIPTION parameter at the
        /// end of CreateParameters.
        /// </summary>
        private static ProductService Service(string tariffs, bool ticketHolder = false)
        {
            var xml = "<ProductPresentation><Groups/><Tariffs>" + tariffs + "</Tariffs></ProductPresentation>";
            // Groups is left empty, so the only content is the tariffs passed in.
            var config = new ProductServiceConfig(false, false, false, 0, ticketHolder) { GetTicketHolderConfig = () => new TicketHolderConfig() };
            return new ProductService(null, null, DispatchProxy.Create<IExtendedDatabase, Stub>(), null, null, config,
                new ProductPresentationContentProvider { ProvideContents = () => Encoding.UTF8.GetBytes(xml) });
        }

        /// <summary>
        /// Every fragment gets Id T1, so two calls inside one Service give two versions of the same
        /// tariff; validities, products and groups are inserted as raw XML.
        /// </summary>
        private static string Tariff(string version, string products = "", string validities = "", string groups = "") =>
            $"<Tariff Id=\"T1\" Version=\"{version}\"><Parameters><Validities>{validities}</Validities><PriceLevels>{Levels}</PriceLevels></Parameters>" +
            $"<Products>{products}</Products><ProductGroups>{groups}</ProductGroups></Tariff>";

        /// <summary>
        /// Equal to the version used by most tariffs below, so lookups with it hit that single
        /// version directly.
        /// </summary>
        private static readonly DateTime V1 = new DateTime(2024, 1, 1);

        [Theory]
        [InlineData("2024-01-20", "2024-01-15")]
        [InlineData("2024-01-10", "2024-01-01")]
        [InlineData("2023-12-01", "2024-01-15")]
        public void TariffVersionIsTheLatestNotAfterTheDateElseTheFirstListed(string date, string expected)
        {
            // The later version is listed first. Dates are traced as follows: 2024-01-20 gives
            // 01-15, the latest version not after it. 2024-01-10 gives 01-01. 2023-12-01 precedes
            // both versions, so the first listed version, 01-15, is returned.
            var service = Service(Tariff("2024-01-15T00:00:00") + Tariff("2024-01-01T00:00:00"));

            Assert.Equal(DateTime.Parse(expected), service.GetPossibleTariffVersion("T1", DateTime.Parse(date)));
        }

        [Theory]
        [InlineData("B", "E,R")]
        [InlineData("S", "E,S")]
        [InlineData("X", "E")]
        public void MatchingPriceLevelsFollowTheirMatchType(string priceLevel, string expected)
        {
            var service = Service(Tariff("2024-01-01T00:00:00"));

            // The results are joined in order, so E comes before R or S, as in Levels. B matches R
            // only through the aggregation A,B. An unknown level X still matches E.
            Assert.Equal(expected, string.Join(",", service.MatchingPriceLevels(priceLevel, "T1", V1)));
            // These two checks do not depend on the theory row: S counts as a matching level and R
            // does not.
            Assert.True(service.IsMatchingPriceLevel("S", "T1", V1));
            Assert.False(service.IsMatchingPriceLevel("R", "T1", V1));
        }

        [Theory]
        [InlineData("T", 2, 172800)]
        [InlineData("W", 1, 604800)]
        [InlineData("h", 3, 10800)]
        [InlineData("m", 5, 300)]
        public void PurchaseInAdvanceWindowIsMaxCountInSeconds(string unit, int maxCount, int seconds)
        {
            // P1 links Gattung G and level A to validity V, whose PurchaseInAdvance element
            // carries the count and the unit.
            var service = Service(Tariff("2024-01-01T00:00:00", "<PricedProduct Id=\"P1\" GattungId=\"G\" PriceLevelId=\"A\" ValidityId=\"V\"/>",
                $"<Validity Id=\"V\"><PurchaseInAdvance MaxCount=\"{maxCount}\" TimeUnit=\"{unit}\"/></Validity>"));

            // The window is MaxCount times the unit in seconds: T is 2 × 86400 = 172800, W is 1 ×
            // 604800, h is 3 × 3600 = 10800, and m is 5 × 60 = 300.
            Assert.Equal(seconds, service.PurchaseInAdvanceTimeWindow("G", "A", "T1", V1));
            Assert.True(service.PurchaseInAdvanceAllowed("G", "A", "T1", V1));
            Assert.Equal(TimeSpan.FromSeconds(seconds), service.GetMaximumPurchaseInAdvance("G", "A", "T1", V1));
        }

        [Fact]
        public void ValidateTreatsBlankIdsAsAnyAndRejectsAMismatch()
        {
            var service = Service(Tariff("2024-01-01T00:00:00", "<PricedProduct Id=\"P1\" GattungId=\"G\" PriceLevelId=\"A\" ValidityId=\"V\" TariffClassId=\"2\"/>"));

            // ValidityId is left unset and counts as any, so only G, A and tariff class 2 are
            // compared, and all three match P1.
            Assert.True(service.Validate(new ProductIds { GattungsId = "G", PriceLevelId = "A", TariffClassId = "2" }, "T1", V1));
            // An explicit ValidityId that differs from P1's V makes validation fail even though
            // Gattung and level match.
            Assert.False(service.Validate(new ProductIds { GattungsId = "G", PriceLevelId = "A", ValidityId = "other" }, "T1", V1));
            Assert.False(service.Validate(new ProductIds { GattungsId = "H" }, "T1", V1));
        }

        [Fact]
        public void ValidateRejectsAProductOfAnotherPriceLevel()
        {
            var service = Service(Tariff("2024-01-01T00:00:00", "<PricedProduct Id=\"P1\" GattungId=\"G\" PriceLevelId=\"S\"/>"));

            // The Gattung matches, but P1 is priced at S while the request asks for B, and the
            // pair is rejected.
            Assert.False(service.Validate(new ProductIds { GattungsId = "G", PriceLevelId = "B" }, "T1", V1));
        }

        [Fact]
        public void GattungIdsCanBeLimitedToFlatRateOrAllMatchPriceLevels()
        {
            // Three products without Ids are placed on the L-type, W-type and SingleMatch levels,
            // in that order.
            var service = Service(Tariff("2024-01-01T00:00:00",
                "<PricedProduct GattungId=\"flat\" PriceLevelId=\"L1\"/><PricedProduct GattungId=\"all\" PriceLevelId=\"W1\"/><PricedProduct GattungId=\"single\" PriceLevelId=\"S\"/>"));

            // Without a filter the Gattungen come back in product order.
            Assert.Equal(new[] { "flat", "all", "single" }, service.GetAllGattungIds(V1));
            Assert.Equal(new[] { "flat" }, service.GetAllGattungIds(V1, onlyPauschalMatchTypeTickets: true));
            Assert.Equal(new[] { "all" }, service.GetAllGattungIds(V1, onlyAllMatchTypeTickets: true));
            // Only S is listed, although the products also use L1 and W1 and the tariff declares
            // five levels.
            Assert.Equal(new[] { "S" }, service.GetAllPriceLevelIds(V1));
        }

        [Fact]
        public void ParametersFollowTheGroupAndTheTicketHolderComesLast()
        {
            // Group PG assigns P1 and lists Validity at Pos 5 with a blank default, then
            // PriceLevel at Pos 2 with default A.
            var service = Service(Tariff("2024-01-01T00:00:00", "<PricedProduct Id=\"P1\" GattungId=\"G\" PriceLevelId=\"A\"/>", "",
                "<ProductGroup Id=\"PG\"><AssignedProductRefs><ProductRef pricedProductId=\"P1\"/></AssignedProductRefs><ParametersOnScreen>" +
                "<ParamOnScreen Type=\"Validity\" Pos=\"5\" Default=\" \"/><ParamOnScreen Type=\"PriceLevel\" Pos=\"2\" Default=\"A\"/></ParametersOnScreen></ProductGroup>"), ticketHolder: true);

            var parameters = service.CreateParameters("G", "A", "T1", V1).ToList();

            // The parameters keep their XML order, not their Pos order, and the ticket holder is
            // appended last.
            Assert.Equal(new[] { ParamOnScreenTypeType.Validity, ParamOnScreenTypeType.PriceLevel, ParamOnScreenTypeType.TICKET_HOLDER_DESCRIPTION }, parameters.Select(p => p.Type));
            // The ticket holder gets 6, one past the highest Pos, which is 5.
            Assert.Equal(new[] { 5, 2, 6 }, parameters.Select(p => p.Position));
            // The blank Default " " becomes null, while A is kept.
            Assert.Equal(new string[] { null, "A", null }, parameters.Select(p => p.DefaultId));
            // A Gattung with no product gives null rather than an empty sequence.
            Assert.Null(service.CreateParameters("unknown", "A", "T1", V1));
        }

        [Fact]
        public void AGroupWithoutParametersOnScreenStillGetsTheTicketHolder()
        {
            var service = Service(Tariff("2024-01-01T00:00:00", "<PricedProduct Id=\"P1\" GattungId=\"G\" PriceLevelId=\"A\"/>", "",
                "<ProductGroup Id=\"PG\"><AssignedProductRefs><ProductRef pricedProductId=\"P1\"/></AssignedProductRefs><ParametersOnScreen/></ProductGroup>"), ticketHolder: true);

            // With no parameters on screen the ticket holder is the only entry, at position 1.
            var parameter = Assert.Single(service.CreateParameters("G", "A", "T1", V1));

            Assert.Equal((ParamOnScreenTypeType.TICKET_HOLDER_DESCRIPTION, 1), (parameter.Type, parameter.Position));
        }

        [Fact]
        public void LookupsOfAnUnknownTariffOrVersionGiveNothing()
        {
            var service = Service(Tariff("2024-01-01T00:00:00", "<PricedProduct Id=\"P1\" GattungId=\"G\" PriceLevelId=\"A\"/>"));

            // The restrictions lookup for 2024-02-01 returns an empty sequence rather than
            // throwing.
            Assert.Empty(service.PurchaseInAdvanceRestrictions("G", "A", "T1", new DateTime(2024, 2, 1)));
            // A tariff Id that is not in the document gives an empty sequence.
            Assert.Empty(service.GetAllGattungIds(V1, specificTariff: "T9"));
        }

        [Fact]
        public void FilteringPricedProductsResolvesTheTariffVersion()
        {
            var service = Service(Tariff("2024-01-01T00:00:00", "<PricedProduct Id=\"P1\" GattungId=\"G\" PriceLevelId=\"A\"/>", "",
                "<ProductGroup Id=\"PG\"><AssignedProductRefs><ProductRef pricedProductId=\"P1\"/></AssignedProductRefs></ProductGroup>"));
            var group = service.ProductPresentation.Tariffs.Single().ProductGroups.Single();
            // The offer is matched through IdentExternal as the Gattung, Pv as the tariff Id,
            // Tariffversion and the price level ident A.
            var offer = new PricedProduct { IdentExternal = "G", Pv = "T1", Tariffversion = V1, Price = new Price { PriceLevelIdent = "A" } };

            // 2024-02-01 resolves to the 2024-01-01 version, which equals the offer's
            // Tariffversion, so the same offer instance passes the filter.
            Assert.Equal(new[] { offer }, service.FilterPricedProducts(group, "T1", new DateTime(2024, 2, 1), new[] { offer }));
        }

        [Fact]
        public void ChoosingAValueFillsTheParameterAndSetsItsIcon()
        {
            var parameter = new ProductParameter(ParamOnScreenTypeType.Gattung, 1, "title", "empty");
            Assert.True(parameter.IsEmpty);

            // Assigning SelectedValue copies GattungsIcon into the parameter's Icon and clears
            // IsEmpty. The display text is the name Bus, not the id G.
            parameter.SelectedValue = new GattungsParameter("G", "Bus") { GattungsIcon = "bus" };

            Assert.False(parameter.IsEmpty);
            Assert.Equal("bus", parameter.Icon);
            Assert.Equal("Bus", parameter.SelectedValue.SelectedItemAsString);
        }

        [Fact]
        public void BeginDateStaysWithinItsRange()
        {
            // The date is selected before any bounds exist, so it is kept at that point.
            var begin = new BeginParameter(3, TimeUnitType.day, TimeUnitType.Day, false) { SelectedDate = new DateTime(2024, 5, 10) };
            begin.MinDate = new DateTime(2024, 5, 12);
            begin.MaxDate = new DateTime(2024, 5, 14);

            // 20 May lies past MaxDate 14 May, yet the result below is MinDate 12 May, not
            // MaxDate.
            begin.SelectedDate = new DateTime(2024, 5, 20);

            Assert.Equal(new DateTime(2024, 5, 12), begin.SelectedDate);
            // The text is formatted as dd.MM.yyyy HH:mm.
            Assert.Equal("12.05.2024 00:00", begin.SelectedItemAsString);
        }

        [Fact]
        public void PurchaseNotAllowedRuleTakesDayTimeAndWeekdays()
        {
            // The rule blocks 1 March up to 14 March 23:00, on Saturdays and Sundays.
            var rule = new ValidityValueTypePurchaseNotAllowedRule
            {
                From = new DateTime(2024, 3, 1), To = new DateTime(2024, 3, 14, 23, 0, 0),
                WeekDay = new[] { ValidityValueTypePurchaseNotAllowedRuleWeekDay.Sat, ValidityValueTypePurchaseNotAllowedRuleWeekDay.Sun }
            };

            var rules = ProductPresentationConverter.ConvertPurchaseNotAllowed(rule);

            Assert.Equal(new[] { DayOfWeek.Saturday, DayOfWeek.Sunday }, rules.NotAllowedWeekDays);
            // ValidBegin is the start of the day after To: 14 March 23:00 becomes 15 March 00:00.
            Assert.Equal(new DateTime(2024, 3, 15), rules.ValidBegin);

            // DayTime values are built on DateTime.MinValue, so they carry only a time of day, and
            // NotAllowedFrom takes From unchanged.
            rule.DayTime = new ValidityValueTypePurchaseNotAllowedRuleDayTime { From = DateTime.MinValue.AddHours(22), To = DateTime.MinValue.AddHours(23) };
            Assert.Equal(DateTime.MinValue.AddHours(22), ProductPresentationConverter.ConvertPurchaseNotAllowed(rule).NotAllowedFrom);
        }
    }
}
