using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Collections
{
    /// <summary>
    /// A page of results together with the reference from which earlier or later pages are
    /// requested. Serialised as an object so the reference travels with the items.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class PagingCollection<T> : IEnumerable<T>
    {
        [JsonConstructor]
        public PagingCollection(List<T> collection, ConnectionRef reference)
        {
            Collection = collection ?? new List<T>();
            Reference = reference;
        }

        [JsonProperty]
        public List<T> Collection { get; private set; }

        [JsonProperty]
        public ConnectionRef Reference { get; private set; }

        public int Count => Collection.Count;

        /// <summary>
        /// Replaces the items of this page; the reference is left as it is.
        /// </summary>
        public void ReplaceAll(IEnumerable<T> items)
        {
            Collection = new List<T>(items);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
