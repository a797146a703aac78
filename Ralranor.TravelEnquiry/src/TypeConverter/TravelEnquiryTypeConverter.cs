using System.Collections.Generic;

namespace Ralranor.TravelEnquiry.TypeConverter
{
    /// <summary>
    /// Comparison of ID dictionaries (namespace to ID) by content rather than by reference.
    /// </summary>
    public static class TravelEnquiryTypeConverter
    {
        /// <summary>
        /// True when both are null, or both hold the same keys with the same values.
        /// </summary>
        public static bool IsEqualTo(this Dictionary<string, string> first, Dictionary<string, string> second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }
            if (first.Count != second.Count)
            {
                return false;
            }
            foreach (var pair in first)
            {
                if (!second.TryGetValue(pair.Key, out var value) || value != pair.Value)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Hash over the content, independent of the order of the entries, so dictionaries that
        /// are IsEqualTo get the same hash.
        /// </summary>
        public static int GetHashCode2(Dictionary<string, string> dictionary)
        {
            int hash = 0;
            foreach (var pair in dictionary)
            {
                hash ^= unchecked((pair.Key?.GetHashCode() ?? 0) * 31 + (pair.Value?.GetHashCode() ?? 0));
            }
            return hash;
        }
    }
}
