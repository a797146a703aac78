/*
 * A menu screen titled with the route network maps text, with the standard back icon, whose back
 * command dismisses the screen as a dialog.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.ViewModels.Pdf
{
    public class PdfOverviewViewModel : MenuViewModel, IPdfOverviewViewModel
    {
        public PdfOverviewViewModel(ICoreApp coreApp) : base(coreApp)
        {
            Title = GetResString(Text.ROUTE_NETWORK_MAPS);
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () => { await Presenter.DismissDialogAsync(this); });
        }
    }
}
