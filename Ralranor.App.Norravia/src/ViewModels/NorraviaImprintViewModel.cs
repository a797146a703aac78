/*
 * Replaces the imprint menu with a fixed list of eight items in three sections. The first section
 * is linked text with no header. The other two sections are each a bold header followed by text.
 * Every section is followed by a placeholder spacer. Font sizes depend on the platform, which is
 * read once from the platform service at construction.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaImprintViewModel : ImprintViewModel, INorraviaImprintViewModel
    {
        public NorraviaImprintViewModel(ICoreApp coreApp)
            : base(coreApp)
        {
            Title = GetResString(NorraviaText.MYBVG_TITLE);
            // On Android, body text is 16 and headers are 20. On every other platform, both are
            // 17, so headers there stand out only through IsBold.
            IPlatformService service = CoreApp.GetService<IPlatformService>();

            ObservableList<MenuItem> menuItems = new ObservableList<MenuItem>
            {
                new StyledLinkingTextMenuItem()
                {
                    // Only this first item is a linking text item; the other text items are plain
                    // styled text.
                    Text = GetResString(NorraviaText.IMPRINT_NORRAVIA),
                    TextSize = service.GetPlatform() == Platform.Android ? 16f : 17f
                },
                new StyledPlaceholderMenuItem(this.CoreApp),
                new StyledHeaderMenuItem()
                {
                    Title = GetResString(Text.TECHNICAL_IMPLEMENTATION),
                    TextSize = service.GetPlatform() == Platform.Android ? 20f : 17f,
                    IsBold = true
                },
                new StyledTextMenuItem()
                {
                    Text = GetResString(Text.IMPRINT_SYSTEMTECHNIK),
                    TextSize = service.GetPlatform() == Platform.Android ? 16f : 17f
                },
                new StyledPlaceholderMenuItem(this.CoreApp),
                new StyledHeaderMenuItem()
                {
                    Title = GetResString(Text.DESIGN),
                    TextSize = service.GetPlatform() == Platform.Android ? 20f : 17f,
                    IsBold = true
                },
                new StyledTextMenuItem()
                {
                    Text = GetResString(NorraviaText.IMPRINT_PERSPECTIVE),
                    TextSize = service.GetPlatform() == Platform.Android ? 16f : 17f
                },
                new StyledPlaceholderMenuItem(this.CoreApp)
            };

            // Because this runs after the base constructor, it replaces any menu the base
            // ImprintViewModel assigned, and this list becomes what the screen shows.
            MenuItems = new InMemoryDataSource<MenuItem>(menuItems);
        }
    }
}
