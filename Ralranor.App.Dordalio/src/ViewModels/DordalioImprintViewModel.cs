/*
 * Builds the imprint page as one fixed list: a client text block and a spacer, then a bold
 * visiting-address header, its text and a closing spacer. Sizes depend on the platform: iOS uses
 * 16 for body text and 20 for the header, other platforms 17 for both.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Dordalio.Utilities;
using System.Collections.Generic;
using Ralranor.App.Common.Extensions;

namespace Ralranor.App.Dordalio.ViewModels
{
    /// <summary>
    /// Imprint page with a client text block and a visiting address, sized per platform.
    /// </summary>
    public class DordalioImprintViewModel : ImprintViewModel
    {
        protected IAppContext App => CoreApp.Current;
        /// <summary>
        /// Any items passed to the base are replaced by the list built here.
        /// </summary>
        public DordalioImprintViewModel(IAppContext app, List<MenuItem> items = null)
            : base(app.Resolve<ICoreApp>())
        {
            Title = app.GetResString(Text.IMPRINTVIEWMODEL_TITLE);

            // The platform is asked again for each item, so every size check uses the same current
            // platform.
            var platformService = App.Resolve<IPlatformService>();
            var listMenuItems = new ObservableList<MenuItem>();

            // Part 1
            listMenuItems.Add(new StyledTextMenuItem() { Text = app.GetResString(DordalioText.IMPRINT_WTA), TextSize = platformService.GetPlatform() == Platform.iOS ? 16 : 17 });
            // Placeholder items add the spacing between the parts.
            listMenuItems.Add(new StyledPlaceholderMenuItem(CoreApp));

            // Part 2
            listMenuItems.Add(new StyledHeaderMenuItem() { Title = app.GetResString(Text.IMPRINT_VISITINGADDRESS), TextSize = platformService.GetPlatform() == Platform.iOS ? 20 : 17, IsBold = true });
            listMenuItems.Add(new StyledTextMenuItem() { Text = app.GetResString(Text.IMPRINT_VISITINGADDRESS_CONTENT), TextSize = platformService.GetPlatform() == Platform.iOS ? 16 : 17 });
            listMenuItems.Add(new StyledPlaceholderMenuItem(CoreApp));

            // The data source is set only after the whole list is built, so the page gets every
            // item in this order.
            MenuItems = new InMemoryDataSource<MenuItem>(listMenuItems);
        }
    }
}
