using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Dordalio.Utilities;

namespace Ralranor.App.Valravel.Utilities
{
    public class ValravelTicketItemHelper : DordalioTicketItemHelper
    {
        /// <summary>
        /// Every ticket uses the Valravel logo as its second logo, whatever the wallet item.
        /// </summary>
        public override IImage GetSecondLogoImage(WalletItem walletItem)
        {
            return Dordalio.Theme.DordalioImageRessource.ICON_LOGO_VALRAVEL;
        }
    }
}
