/*
 * Builds the open source licenses list by fetching licenses from IOpenSourceLicenseProvider and
 * wrapping each one as a StyledLicenseMenuItem whose button runs SelectItemCommand. The items are
 * stored in an in-memory data source. Selecting an item resolves a single-license view model,
 * hands it the item and this screen's header as its title, and presents it as a dialog. The back
 * command dismisses this screen.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using System.Linq;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public class OpenSourceLicensesViewModel : MenuViewModel, IOpenSourceLicensesViewModel
    {
        private ICommand SelectItemCommand { get; }

        public OpenSourceLicensesViewModel(ICoreApp coreApp) : base(coreApp)
        {
            Title = GetResString(Text.OPENSOURCELICENSESVIEWMODEL_TITLE);

            SelectItemCommand = new AsyncCommand(async (s, param) =>
            {
                // Only the first parameter element is checked; if it is not a
                // StyledLicenseMenuItem, nothing is presented.
                if (param.FirstOrDefault() is StyledLicenseMenuItem item )
                {
                    var licenseViewModel = CoreApp.GetService<ISingleOpenSourceLicenseViewModel>();
                    licenseViewModel.Item = item;
                    // Header is read when the command runs, so the value is the one assigned later
                    // in this constructor.
                    licenseViewModel.Title = Header;
                    await Presenter.PresentDialogAsync(licenseViewModel);
                }
            });

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });
            Header = GetResString(Text.OPEN_SOURCE_LICENSES_HEADER);

            var licenses = coreApp.GetService<IOpenSourceLicenseProvider>().GetLicenses();

            // The items share one SelectItemCommand instance, and Cast upcasts them to the data
            // source's MenuItem element type.
            var menuItems = licenses.Select(license => new StyledLicenseMenuItem(null) {
                Title = license.Name,
                LicenseText = license.LicenseText,
                NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT,
                ButtonCommand = SelectItemCommand,
                ShowDivider = true
            }).Cast<MenuItem>();

            // ToList runs the lazy query once, so the data source holds fixed item instances in
            // the provider's order.
            MenuItems = new InMemoryDataSource<MenuItem>(menuItems.ToList());
        }
    }
}
