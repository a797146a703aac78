/*
 * Builds wallet items from creation models, either one at a time or by mapping a list of models to
 * a list of items.
 */
using Ralranor.App.Module.TicketingApp;
using System.Collections.Generic;

namespace Ralranor.App.Common.Wallet.Helper
{
    public interface IWalletItemCreator
    {
        WalletItem CreateWalletItem(WalletItemCreationModel creationModel);

        List<WalletItem> CreateWalletItems(List<WalletItemCreationModel> creationModels);
    }
}
