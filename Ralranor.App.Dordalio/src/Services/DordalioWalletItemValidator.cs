/*
 * Adjusts the wallet date check: when an item's Pv is "NRWE" and it has no purchase date, its
 * valid-from date is copied into the passed object before the base validation runs.
 */
using Ralranor.App.Common.Wallet.Helper;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Dordalio.Services
{
    public class DordalioWalletItemValidator : WalletItemValidator
    {
        public DordalioWalletItemValidator()
        {
        }

        public override bool HasValidDates(CommonLayoutData layoutData)
        {
            if (!layoutData.PurchaseDate.HasValue && layoutData.Pv == "NRWE")
            {
                layoutData.PurchaseDate = layoutData.ValidFrom;
            }

            return base.HasValidDates(layoutData);
        }
    }
}
