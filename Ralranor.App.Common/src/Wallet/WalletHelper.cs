/*
 * Extends CommonLayoutData with a helper that picks the latest of its optional validity and
 * return-travel dates, and exposes a fixed 30-minute constant.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;

namespace Ralranor.App.Common.Wallet
{
    public static class WalletHelper
    {
        public const int AdditionalTimeValidToInMinutes = 30;

        public static DateTime GetMaximumValidToDate(this CommonLayoutData layoutData)
        {
            // With no ValidTo the search starts at DateTime.MinValue, so MinValue comes back when
            // all three dates are null. For example, ValidTo 10:00 and ReturnValidTo 12:00 give
            // 12:00.
            var maxValidTo = layoutData.ValidTo.HasValue ? layoutData.ValidTo.Value : DateTime.MinValue;
            if (layoutData.ReturnTravelDate.HasValue && layoutData.ReturnTravelDate.Value > maxValidTo)
            {
                maxValidTo = layoutData.ReturnTravelDate.Value;
            }
            if (layoutData.ReturnValidTo.HasValue && layoutData.ReturnValidTo.Value > maxValidTo)
            {
                maxValidTo = layoutData.ReturnValidTo.Value;
            }
            return maxValidTo;
        }
    }
}
