/*
 * Builds a text block of XML Waypoint fragments from a Connection's tarification data, each
 * pairing the tariff owner name as key with a station Ifopt or tariff unit id as value.
 */
using Ralranor.TravelEnquiry.Models;
using System;
using System.Linq;

namespace Ralranor.TravelEnquiry.Helper
{
    public static class TravelEnquiryLogHelper
    {
        public static string ToWebServiceTrackset(this Connection c)
        {
            // Stays empty if TarifficationData is null or no entry has stations or tariff units.
            string result = "";
            try
            {
                if(c.TarifficationData != null)
                {
                    c.TarifficationData.ForEach(td =>
                    {
                        if(td.Stations != null && td.Stations.Count > 0)
                        {
                            // For example, owner "X" and Ifopt "A" give ws_trackset_1 + "X" +
                            // ws_trackset_2 + "A" + ws_trackset_3 on one line.
                            result += $"<!-- Stations, i.e. StatusCode = 2 -->\n{string.Join("\n", td.Stations.Select(s => ws_trackset_1 + td.TariffOwnerName + ws_trackset_2 + s.Ifopt + ws_trackset_3))}\n";
                        }
                        if(td.TariffUnits != null && td.TariffUnits.Count > 0)
                        {
                            // Tariff unit ids come from GetId with the owner name and follow the
                            // same entry's stations.
                            result += $"\n<!-- Tariffzones, i.e. StatusCode = 1 -->\n{string.Join("\n", td.TariffUnits.Select(tu => ws_trackset_1 + td.TariffOwnerName + ws_trackset_2 + tu.GetId(td.TariffOwnerName) + ws_trackset_3))}\n";
                        }
                    });
                }
            }
            catch(Exception ex)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// The key goes between parts 1 and 2, the value between parts 2 and 3.
        /// </summary>
        private const string ws_trackset_1 = "<ns:Waypoint><ns:IdentsByNamespaces><arr:KeyValueOfstringstring><arr:Key>";
        private const string ws_trackset_2 = "</arr:Key><arr:Value>";
        private const string ws_trackset_3 = "</arr:Value></arr:KeyValueOfstringstring></ns:IdentsByNamespaces></ns:Waypoint>";
    }
}
