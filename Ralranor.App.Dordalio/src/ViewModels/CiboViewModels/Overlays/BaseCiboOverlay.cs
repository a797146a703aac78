/*
 * Base class for Cibo overlay dialogs. It provides fixed theme images and colors, shared primary
 * and secondary button color sets, and a close command that dismisses the overlay. It also exposes
 * a Datasource that wraps a protected list, which subclasses fill. Every change to that list
 * raises a property-changed notification for Datasource, so bound views refresh even though the
 * Datasource object itself is never replaced.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays
{
    public abstract class BaseCiboOverlay : ViewModel
    {
        protected IAppContext App => CoreApp.Current;
        /// <summary>
        /// Static, so a single color model is shared by all overlays; the primary set passes null
        /// as the third color, while the secondary set passes a border color.
        /// </summary>
        protected static ButtonColorsModel PrimaryButtonColors = new ButtonColorsModel(
            new ButtonColors(
            DordalioColor.CiboOverlayPrimaryButtonBackground,
            DordalioColor.CiboOverlayPrimaryButtonContent,
            null));

        protected static ButtonColorsModel SecondaryButtonColors = new ButtonColorsModel(
            new ButtonColors(
            DordalioColor.CiboOverlaySecondaryButtonBackground,
            DordalioColor.CiboOverlaySecondaryButtonContent,
            DordalioColor.CiboOverlaySecondaryButtonBorder));

        /// <summary>
        /// Subclasses add items here rather than to Datasource, which only wraps this list.
        /// </summary>
        protected ObservableList<MenuItem> DatasourceList = new ObservableList<MenuItem>();

        protected BaseCiboOverlay(IAppContext app) : base(app.Resolve<ICoreApp>())
        {
            Datasource = new InMemoryDataSource<MenuItem>(DatasourceList);
            // Without this forwarding, list changes would not be reported as a change of the
            // Datasource property.
            DatasourceList.ListChanged += (sender, args) => OnPropertyChanged(nameof(Datasource));

            CloseCommand = new AsyncCommand(async () => await App.Presenter.DismissDialogAsync(this));
        }

        public ICommand CloseCommand { get; }
        /// <summary>
        /// HeaderText and DetailText can be set only by subclasses, and this class raises no change
        /// notification for them.
        /// </summary>
        public string? HeaderText { get; protected set; }
        public string? DetailText { get; protected set; }

        public IImage CloseImage { get; } = DordalioImageRessource.ICON_CIBO_OVERLAY_CLOSE;
        public IImage BackgroundImage { get; } = DordalioImageRessource.CIBO_OVERLAY_BACKGROUND;
        public IColor BackgroundColor { get; } = DordalioColor.CiboOverlayBackground;
        public IColor TransparentBackgroundColor { get; } = DordalioColor.CiboOverlayTransparentBackground;
        public IColor HeaderTextColor { get; } = DordalioColor.CiboOverlayHeaderTextColor;
        public IColor DetailTextColor { get; } = DordalioColor.CiboOverlayDetailTextColor;
        public InMemoryDataSource<MenuItem> Datasource { get; }
    }
}
