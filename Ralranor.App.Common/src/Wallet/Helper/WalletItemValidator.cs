/*
 * Filters a user's wallet items (tickets) with plain predicates. Dates are checked against a
 * configured minimum request date, items are matched to a user and target system, refunded or
 * cancelled items are sorted out, and repeated ticket ids are collapsed to the newest entry. No
 * state is kept apart from the configuration read at construction.
 */
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Module.VasWebApi.WebApi;
using WalletItem = Ralranor.App.Module.TicketingApp.WalletItem;

namespace Ralranor.App.Common.Wallet.Helper
{
    public class WalletItemValidator : IWalletItemValidator
    {
        private TicketHistoryServiceConfig _ticketHistoryServiceConfig;

        /// <summary>
        /// A null argument is replaced by a default-constructed config, so MinimumRequestDate then
        /// comes from that config's defaults.
        /// </summary>
        public WalletItemValidator(TicketHistoryServiceConfig ticketHistoryServiceConfig = null)
        {
            _ticketHistoryServiceConfig = ticketHistoryServiceConfig is null ? new TicketHistoryServiceConfig() : ticketHistoryServiceConfig;
        }

        /// <summary>
        /// All three dates must be present and on or after the minimum request date, and ValidTo
        /// must not precede ValidFrom. The method is virtual, so subclasses can replace the rule.
        /// </summary>
        public virtual bool HasValidDates(CommonLayoutData layoutData)
        {
            if (!layoutData.ValidFrom.HasValue || !layoutData.ValidTo.HasValue || !layoutData.PurchaseDate.HasValue)
            {
                return false;
            }

            return layoutData.ValidFrom.GetValueOrDefault() >= _ticketHistoryServiceConfig.MinimumRequestDate
                && layoutData.ValidTo.GetValueOrDefault() >= _ticketHistoryServiceConfig.MinimumRequestDate
                && layoutData.PurchaseDate.GetValueOrDefault() >= _ticketHistoryServiceConfig.MinimumRequestDate
                && layoutData.ValidTo.GetValueOrDefault() >= layoutData.ValidFrom.GetValueOrDefault();
        }

        /// <summary>
        /// Every condition must hold. A null BoughtInSystem is accepted for any target system.
        /// </summary>
        public bool ValidateWalletItem(WalletItem walletItem, string user, TargetSystem targetSystem, DateTime currentServerTime)
        {
            return walletItem.User == user
                && walletItem.ValidToMax > currentServerTime
                && HasValidDates(walletItem.LayoutData)
                && !walletItem.IsExpired
                && (!walletItem.BoughtInSystem.HasValue || walletItem.BoughtInSystem == targetSystem);
        }

        public List<WalletItem> GetValidWalletItems(List<WalletItem> walletItems, DateTime currentServerTime)
        {
            var validWalletItems = walletItems
                .Where(ticket => ticket.ValidToMax > currentServerTime && CheckForValidTicketStatus(ticket))?
                .ToList();

            return validWalletItems;
        }

        /// <summary>
        /// This is not the complement of GetValidWalletItems because ValidToMax is ignored here. An
        /// expired item with a good status appears in neither list.
        /// </summary>
        public List<WalletItem> GetInvalidWalletItems(List<WalletItem> walletItems)
        {
            var invalidWalletItems = walletItems
                .Where(ticket => ticket.IsRefunded || !CheckForValidTicketStatus(ticket))?
                .ToList();

            return invalidWalletItems;
        }

        /// <summary>
        /// Example: two items for ticket A created at 10:00 and 11:00 leave only the 11:00 item. On
        /// equal CreatedOn values the first one in list order wins. Groups keep the order of each
        /// id's first occurrence.
        /// </summary>
        public List<WalletItem> RemoveDuplicateWalletItems(List<WalletItem> fullList)
        {
            List<WalletItem> resultList = new List<WalletItem>();

            // Group items by TicketId
            var duplicateGroups = fullList.GroupBy(x => x.LayoutData.TicketId);

            foreach (var group in duplicateGroups)
            {
                var maxCreatedOnDate = group.Max(g => g.LayoutData.CreatedOn);
                // Take the item with max CreatedOn if they are duplicated
                resultList.Add(group.FirstOrDefault(g => g.LayoutData.CreatedOn == maxCreatedOnDate));
            }

            return resultList;
        }

        /// <summary>
        /// Both the boolean flags and three TicketStatus values are checked, so any one of them
        /// marks the item invalid.
        /// </summary>
        private bool CheckForValidTicketStatus(WalletItem ticketToCheck)
        {
            return !ticketToCheck.IsRefunded && !ticketToCheck.IsCancelled && ticketToCheck.TicketStatus != TicketStatus.Cancelled && ticketToCheck.TicketStatus != TicketStatus.Refunded && ticketToCheck.TicketStatus != TicketStatus.PaymentAgentMallCancelled;
        }
    }
}
