/*
 * Pairs a tariff point update date with a count of tariff points.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Information
{
    public class TariffPointsUpdateDateResult
    {
        public DateTime TariffPointsUpdateDate { get; set; }

        public long TariffPointsCount { get; set; }
    }
}
