/*
 * Treats two connection models as equal when the identifiers of their nested connections match,
 * reading through null models and connections with null propagation. So two nulls, or a null model
 * against one with no connection, compare equal. The hash mixes in only that identifier.
 */
namespace Ralranor.App.Common.Enquiry.EqualityComparer
{
    using System.Collections.Generic;
    using Ralranor.App.Common.Enquiry.Models;

    internal class ConnectionModelEqualityComparer : IEqualityComparer<ConnectionModel>
    {
        public bool Equals(ConnectionModel x, ConnectionModel y)
        {
            if (x is null && y is null)
            {
                return true;
            }

            return x?.Connection?.ConnectionIdentifier == y?.Connection?.ConnectionIdentifier;
        }

        public int GetHashCode(ConnectionModel obj)
        {
            var hashCode = -2022818293;
            if (obj is object)
            {
                hashCode = (hashCode * -1521134295) + (obj.Connection?.ConnectionIdentifier?.GetHashCode() ?? 0);
            }

            return hashCode;
        }
    }
}
