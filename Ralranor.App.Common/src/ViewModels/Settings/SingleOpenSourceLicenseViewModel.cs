/*
 * Shows a single open-source license in a dialog whose back button dismisses it. Setting Item
 * makes the license title the header and replaces the menu with one text entry holding the license
 * text.
 */
namespace Ralranor.App.Common.ViewModels.Settings
{
    using Ralranor.App.Common.MenuItems;
    using Ralranor.App.Common.Theme;
    using Ralranor.App.Core.Architecture.Commands;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Storage.DataSources;

    using System.Collections.Generic;

    public class SingleOpenSourceLicenseViewModel : MenuViewModel, ISingleOpenSourceLicenseViewModel
    {
        private StyledLicenseMenuItem _item;

        public SingleOpenSourceLicenseViewModel(ICoreApp coreApp) : base(coreApp)
        {
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });
        }


        public StyledLicenseMenuItem Item
        {
            get
            {
                return _item;
            }
            set
            {
                // Setting a null value throws, because the title is read straight away; each
                // assignment rebuilds MenuItems from scratch.
                _item = value;
                Header = _item.Title;

                MenuItems = new InMemoryDataSource<MenuItem>(new List<MenuItem>()
                {
                    new StyledTextMenuItem(null)
                    {
                        // The text size is 18 on Android and 16 on other platforms, taken from the
                        // platform service each time Item is set.
                        Text = _item.LicenseText,
                        TextSize = CoreApp.GetService<IPlatformService>().GetPlatform() == Core.Contracts.Platform.Android ? 18f : 16f 
                    }
                });
            }
        }


    }
}
