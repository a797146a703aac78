/*
 * Plain settable container that bundles an order, a sale, an online ticket, two counts, two
 * timestamps, a user string and a target system, with no logic or validation of its own.
 */
using System;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Wallet.Helper
{
    public class WalletItemCreationModel
    {
        public Order Order { get; set; }
        public Sale Sale { get; set; }
        public OnlineTicketDomainModel OnlineTicket { get; set; }
        public int NumberOfEntitlement { get; set; }
        public DateTime TariffVersion { get; set; }
        public DateTime ServerTime { get; set; }
        public string User { get; set; }
        public TargetSystem TargetSystem { get; set; }
        public int TravellerCount { get; set; }
    }
}
