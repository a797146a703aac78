/*
 * Treats two dictionaries as equal when both are null, or when they have the same key set and each
 * key's values match under the given value comparer or the default one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Module.VasWebApi.WebApi
{
    public class DictionaryComparer<TKey, TValue> : IEqualityComparer<IDictionary<TKey, TValue>>
    {
        private readonly IEqualityComparer<TValue> _valueComparer;

        public DictionaryComparer(IEqualityComparer<TValue> valueComparer = null)
        {
            _valueComparer = valueComparer ?? EqualityComparer<TValue>.Default;
        }

        public bool Equals(IDictionary<TKey, TValue> x, IDictionary<TKey, TValue> y)
        {
            if (x == null && y == null)
                return true;

            // Counts and key sets must match, with keys checked by Except in both directions
            // before any value is read.
            if (((x == null) && (y != null)) || ((x != null) && (y == null)) || (x.Count != y.Count) || x.Keys.Except(y.Keys).Any() || y.Keys.Except(x.Keys).Any())
                return false;

            // values, can be null for some keys
            foreach (var pair in x)
            {
                if (!_valueComparer.Equals(pair.Value, y[pair.Key]))
                    return false;
            }

            return true;
        }

        public int GetHashCode(IDictionary<TKey, TValue> obj)
        {
            if (obj == null)
                return 0;

            // Only the count is hashed. This stays equal for equal dictionaries but makes every
            // same-sized dictionary collide.
            return obj.Count;
        }
    }
}
