/*
 * Checks that TolerantEnumConverter reads Genders from either a name or a number. An unknown name
 * or number becomes Unknown for the plain property and null for the nullable one, instead of
 * throwing.
 */
using Newtonsoft.Json;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.VasWebApi.Contracts;
using Xunit;

namespace Ralranor.Tests.TicketingContracts
{
    public class TicketingContractsTests
    {
        public class GenderHolder
        {
            public Genders Gender { get; set; }
            public Genders? OptionalGender { get; set; }
        }

        [Theory]
        [InlineData("\"female\"", Genders.Female, Genders.Female)]
        [InlineData("2", Genders.Female, Genders.Female)]
        [InlineData("\"diverse\"", Genders.Unknown, null)]
        [InlineData("9", Genders.Unknown, null)]
        public void EnumsAreReadTolerantly(string json, Genders expected, Genders? expectedOptional)
        {
            // The same token feeds both properties, so each case checks both handlings in one
            // read.
            var holder = JsonConvert.DeserializeObject<GenderHolder>(
                "{\"Gender\":" + json + ",\"OptionalGender\":" + json + "}", new TolerantEnumConverter());

            Assert.Equal(expected, holder.Gender);
            Assert.Equal(expectedOptional, holder.OptionalGender);
        }
    }
}
