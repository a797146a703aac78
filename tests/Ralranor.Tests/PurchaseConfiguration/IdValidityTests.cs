/*
 * Checks IdValidity, which is built from a priced product reference, a tariff id and a version
 * date. The tests cover how it fills in End and which inputs its equality counts. Equality is
 * checked both with Assert.Equal and through a HashSet, so Equals and GetHashCode have to agree.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.PurchaseConfiguration;
using Xunit;

namespace Ralranor.Tests.PurchaseConfiguration
{
    public class IdValidityTests
    {
        /// <summary>
        /// The version date shared by all entries; the theory shifts it by one day to make just
        /// that input differ.
        /// </summary>
        private static readonly DateTime Version = new DateTime(2024, 1, 1);

        /// <summary>
        /// Every parameter gets a fixed value, so a test changes only the one it is about. ValidTo
        /// defaults to default(DateTime), the unset value.
        /// </summary>
        private static PricedProductRefType Ref(string id = "P1", DateTime validTo = default(DateTime)) => new PricedProductRefType
        {
            Id = id, ValidFrom = new DateTime(2024, 2, 1), ValidTo = validTo, GattungId = "G", NumEntitlements = 1,
            PriceLevelId = "PL", ReductionTypeId = "R", ReturnValidityId = "RV", ServiceClassId = "S",
            TariffClassId = "T", ValidityId = "V"
        };

        [Fact]
        public void MissingValidToMeansOpenEnded_SetValidToIsKept()
        {
            // An unset ValidTo becomes DateTime.MaxValue, while a set one is kept as given.
            Assert.Equal(DateTime.MaxValue, new IdValidity(Ref(), "T1", Version).End);
            var end = new DateTime(2024, 12, 31);
            Assert.Equal(end, new IdValidity(Ref(validTo: end), "T1", Version).End);
        }

        [Fact]
        public void SameTariffAndParametersAreOneEntry_IdAndPeriodIgnored()
        {
            var a = new IdValidity(Ref("P1"), "T1", Version);
            // Differs only in its id and ValidTo, and both are left out of equality.
            var b = new IdValidity(Ref("P2", new DateTime(2025, 1, 1)), "T1", Version);

            Assert.Equal(a, b);
            Assert.Single(new HashSet<IdValidity> { a, b });
        }

        [Theory]
        [InlineData("tariff")]
        [InlineData("version")]
        [InlineData("gattung")]
        [InlineData("entitlements")]
        [InlineData("pricelevel")]
        [InlineData("reduction")]
        [InlineData("returnvalidity")]
        [InlineData("serviceclass")]
        [InlineData("tariffclass")]
        [InlineData("validity")]
        public void DifferentTariffOrParameterIsAnotherEntry(string differs)
        {
            var r = Ref();
            // The cases "tariff" and "version" leave the reference untouched and change the
            // constructor arguments below instead.
            switch (differs)
            {
                case "gattung": r.GattungId = "X"; break;
                case "entitlements": r.NumEntitlements = 2; break;
                case "pricelevel": r.PriceLevelId = "X"; break;
                case "reduction": r.ReductionTypeId = "X"; break;
                case "returnvalidity": r.ReturnValidityId = "X"; break;
                case "serviceclass": r.ServiceClassId = "X"; break;
                case "tariffclass": r.TariffClassId = "X"; break;
                case "validity": r.ValidityId = "X"; break;
            }
            var other = new IdValidity(r, differs == "tariff" ? "T2" : "T1", differs == "version" ? Version.AddDays(1) : Version);

            Assert.NotEqual(new IdValidity(Ref(), "T1", Version), other);
        }
    }
}
