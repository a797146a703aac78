using System.Collections.Generic;
using System.Linq;

namespace Ralranor.Api.Core.Utilities
{
    /// <summary>
    /// Comparisons of sequences.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True when both sequences hold the same items as often, in any order; two nulls are
        /// equal, a null and a sequence are not.
        /// </summary>
        public static bool SequenceEqualsIgnoreOrder<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            if (first == null || second == null)
            {
                return first == null && second == null;
            }

            return first.OrderBy(item => item).SequenceEqual(second.OrderBy(item => item));
        }
    }
}
