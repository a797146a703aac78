/*
 * Tests value equality of TypedLocation through its id dictionary, the form-style URL encoding
 * used by the travel enquiry client, and the rescaling of location weights.
 */
using System.Collections.Generic;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Utilities;
using Xunit;

namespace Ralranor.Tests.TravelEnquiry
{
    public class ConversionTests
    {
        /// <summary>
        /// Builds a dictionary from alternating keys and values. A null array gives null.
        /// </summary>
        private static Dictionary<string, string> Ids(params string[] keyValues)
        {
            if (keyValues == null)
            {
                return null;
            }
            var ids = new Dictionary<string, string>();
            for (var i = 0; i < keyValues.Length; i += 2)
            {
                ids.Add(keyValues[i], keyValues[i + 1]);
            }
            return ids;
        }

        [Fact]
        public void LocationsWithEqualIdsAreEqualAndHashAlike()
        {
            var a = new TypedLocation(TypedLocationTypeEnum.Stop) { Name = "Hbf", Id = Ids("Default", "1", "Ext", "9") };
            // The same id pairs are given in another order, and the two locations must still be
            // equal and hash alike.
            var b = new TypedLocation(TypedLocationTypeEnum.Stop) { Name = "Hbf", Id = Ids("Ext", "9", "Default", "1") };

            Assert.Equal(a, b);
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
        }

        [Theory]
        [InlineData("a b/", "a+b%2f")]
        [InlineData("Ä-1.x", "%c3%84-1.x")]
        public void QueryValuesAreFormEncoded(string plain, string encoded)
        {
            // A space becomes '+', while '/' and a non-ASCII letter become lowercase
            // percent-encoded UTF-8 bytes.
            Assert.Equal(encoded, DefaultTravelEnquiryClient.HttpUrlTools.UrlEncode(plain));
        }

        [Fact]
        public void WeightsAreSpreadFromOneToHundred()
        {
            var locations = new List<TypedLocation> { new TypedLocation { Weight = 2 }, new TypedLocation { Weight = 11 }, new TypedLocation { Weight = 5 } };

            // The smallest weight, 2, becomes 1 and the largest, 11, becomes 100. The middle
            // weight, 5, becomes 1 + 99·(5−2)/(11−2) = 34.
            locations.NormalizedWeight();

            Assert.Equal(new[] { 1.0, 100.0, 34.0 }, locations.ConvertAll(l => System.Math.Round(l.Weight, 6)));
        }
    }
}
