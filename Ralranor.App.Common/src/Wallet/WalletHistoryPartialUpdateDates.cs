/*
 * Stores a from/until date range and a reached-start flag as a key-value database entry.
 */
using Ralranor.Api.Core.Contracts;
using System;

namespace Ralranor.App.Common.Wallet
{
    public class WalletHistoryPartialUpdateDates : IKeyValueDatabaseEntry
    {
        public DateTime FromDate { get; set; }

        public DateTime UntilDate { get; set; }

        public bool ReachedStart { get; set; }
    }
}
