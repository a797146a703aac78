/*
 * Checks the FirebaseHelper label helpers that turn page visit types, app versions and input
 * errors into tracking strings.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.FirebaseBase;
using Xunit;

namespace Ralranor.Tests.FirebaseBase
{
    public class FirebaseHelperTests
    {
        /// <summary>
        /// The Shortcut label differs by platform, while ShoppingCartPage shares buytickets with
        /// Standard.
        /// </summary>
        [Theory]
        [InlineData(ProductPageVisitType.Shortcut, Platform.Android, "shortcut")]
        [InlineData(ProductPageVisitType.Shortcut, Platform.Ios, "3dtouch")]
        [InlineData(ProductPageVisitType.Standard, Platform.Android, "buytickets")]
        [InlineData(ProductPageVisitType.BuyAgain, Platform.Ios, "buyagain")]
        [InlineData(ProductPageVisitType.ShoppingCartPage, Platform.Android, "buytickets")]
        public void ConvertPageVisitType_GivesLabelPerTypeAndPlatform(ProductPageVisitType type, Platform platform, string expected)
        {
            Assert.Equal(expected, FirebaseHelper.ConvertPageVisitType(type, platform));
        }

        [Fact]
        public void Labels_AreLowercaseAndJoinedWithUnderscores()
        {
            // Dots in the version and spaces in the field and message become underscores, all
            // lowercased; the trailing dot of the message is kept, as in zip_code_is_invalid.
            Assert.Equal("android_3_12_0", FirebaseHelper.GetAppVersion(Platform.Android, "3.12.0"));
            Assert.Equal("zip_code_is_invalid.", FirebaseHelper.ConvertInputError("Zip Code", "Is Invalid."));
        }
    }
}
