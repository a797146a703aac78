/*
 * Declares wallet item checks: date validity of layout data, validation of one item against a
 * user, target system and server time, splitting lists into valid and invalid items, and removing
 * duplicates. Of the list methods, only GetValidWalletItems takes the current server time.
 */
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.Collections.Generic;

namespace Ralranor.App.Common.Wallet.Helper
{
    public interface IWalletItemValidator
    {
        bool HasValidDates(CommonLayoutData layoutData);

        bool ValidateWalletItem(WalletItem walletItem, string user, TargetSystem targetSystem, DateTime currentServerTime);

        List<WalletItem> GetValidWalletItems(List<WalletItem> walletItems, DateTime currentServerTime);

        List<WalletItem> GetInvalidWalletItems(List<WalletItem> walletItems);

        List<WalletItem> RemoveDuplicateWalletItems(List<WalletItem> fullList);
    }
}
