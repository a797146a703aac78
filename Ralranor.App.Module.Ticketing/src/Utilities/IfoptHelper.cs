/*
 * Reads colon-separated IFOPT-style identifiers. GetElements joins again the parts between two
 * component positions, and the comparison uses it to match two identifiers on their parts from
 * Country through StopLocalId.
 */
using System;
using System.Text;
using Ralranor.App.Module.Ticketing.Contracts.Common;
namespace Ralranor.App.Module.Ticketing.Utilities
{
    public static class IfoptHelper
    {
        private const char Seperator = ':';

        public static string GetElements(string ifopt, IfoptComponents from, IfoptComponents to)
        {
            var elementBuilder = new StringBuilder();
            // A blank identifier, or a from that is greater than to, yields an empty string.
            if (!string.IsNullOrWhiteSpace(ifopt) && from <= to)
            {
                if (ifopt.EndsWith(Seperator.ToString()))
                {
                    ifopt = ifopt.Remove(ifopt.Length - 1);
                }

                var ifoptParts = ifopt.Split(Seperator);
                // Positions are the enum's integer values and are inclusive at both ends; parts
                // past the end are skipped, so with from at 1 and to at 3, "a:b:c" gives "b:c".
                for (int i = (int) from; i < (int) to + 1; i++)
                {
                    if (i < ifoptParts.Length)
                    {
                        elementBuilder.Append(ifoptParts[i]);
                        elementBuilder.Append(Seperator);
                    }
                }

                if (elementBuilder.Length != 0)
                {
                    if (elementBuilder.ToString(elementBuilder.Length - 1, 1) == Seperator.ToString())
                    {
                        elementBuilder.Remove(elementBuilder.Length - 1, 1);
                    }
                }
            }

            return elementBuilder.ToString();
        }

        public static bool CompareIfoptsByCountryMunicipalAndStop(string ifopt1, string ifopt2)
        {
            if (!string.IsNullOrWhiteSpace(ifopt1) && !string.IsNullOrWhiteSpace(ifopt2))
            {
                var municipal1 = GetElements(ifopt1, IfoptComponents.Country, IfoptComponents.StopLocalId);
                var municipal2 = GetElements(ifopt2, IfoptComponents.Country, IfoptComponents.StopLocalId);

                return municipal1 == municipal2;
            }

            // If either identifier is blank, the two count as equal.
            return true;
        }
    }
}
