/*
 * A bindable header row for a ticket history entry, with a favorite image (picture, color, hint,
 * visibility, command) and colors for title, subtitle and background. All values except the
 * command go through the base Get/Set store.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.MenuItems
{
    public class SingleTicketHistoryHeaderMenuItem : MenuItem
    {
        public IImage FavoriteImage { get => Get<IImage>(); set => Set(value); }
        public IColor FavoriteImageColor { get => Get<IColor>(); set => Set(value); }
        public ITextResource FavoriteImageHint { get => Get<ITextResource>(); set => Set(value); }
        public VisibilityState FavoriteImageVisibility { get => Get<VisibilityState>(); set => Set(value); }
        /// <summary>
        /// Unlike the other members, this is a plain auto-property and does not go through the base
        /// Get/Set store.
        /// </summary>
        public ICommand FavoriteImageCommand { get; set; }
        public IColor TitleColor { get => Get<IColor>(); set => Set(value); }
        public IColor SubtitleColor { get => Get<IColor>(); set => Set(value); }
        public IColor BackgroundColor { get => Get<IColor>(); set => Set(value); }
    }
}
