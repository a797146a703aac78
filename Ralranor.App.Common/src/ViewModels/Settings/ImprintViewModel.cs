/*
 * Sets up the imprint screen as a menu view model with a back arrow whose command dismisses this
 * dialog through the presenter, and a header taken from the imprint text resource.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using System;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public class ImprintViewModel : MenuViewModel, IImprintViewModel
    {
        public ImprintViewModel(ICoreApp coreApp) : base(coreApp)
        {
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () => 
            {
                await Presenter.DismissDialogAsync(this);
            });
            Header = GetResString(Text.IMPRINT);
        }
    }
}
