/*
 * A closable list item whose open or closed state is derived from which info image is current. The
 * ChangeState command runs the base command and then swaps the info image, the color set and the
 * list visibility together. IsOpened, the image and the colors therefore stay consistent only if
 * state changes go through this command.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledClosableListMenuItem : ClosableListMenuItem, IStyledMenuItem<ClosableListItemColorsModel>
    {
        public ClosableListItemColorsModel Colors { get; set; }

        public StyledClosableListMenuItem(ClosableListItemColorsModel colors = null)
        {
            Colors = colors ?? ClosableListItemColorsModel.DEFAULT;
            // Wraps the base command instead of replacing its behavior; the base command runs
            // first, then the visuals follow.
            ChangeState = new ActionCommand((s, parameter) =>
            {
                // Captured before anything changes, because IsOpened is derived from
                // CurrentInfoImage, which this handler itself reassigns below.
                var wasOpened = IsOpened;

                base.ChangeState.Execute();

                // Swapping the image is what flips IsOpened: an opened item gets the closed image
                // and closed colors, and the other way round.
                CurrentInfoImage = wasOpened ? InfoImageClosed : InfoImageOpened;
                CurrentInfoImageColor = wasOpened ? Colors.InfoImageColorClosed : Colors.InfoImageColorOpened;
                CurrentTitleImageColor = wasOpened ? Colors.TitleImageColorClosed : Colors.TitleImageColorOpened;
                CurrentTextColor = wasOpened ? Colors.TextColorClosed : Colors.TextColorOpened;
                ListSelectionVisibility = wasOpened
                    ? VisibilityState.Collapsed
                    : VisibilityState.Visible;
            });

            // Uses the set that matches the current state; the handler switches it on each
            // change.
            CurrentInfoImageColor = IsOpened ? Colors.InfoImageColorOpened : Colors.InfoImageColorClosed;
            CurrentTitleImageColor = IsOpened ? Colors.TitleImageColorOpened : Colors.TitleImageColorClosed;
            CurrentTextColor = IsOpened ? Colors.TextColorOpened : Colors.TextColorClosed;
        }

        /// <summary>
        /// Reported as closed when CurrentInfoImage is null or differs from InfoImageOpened.
        /// </summary>
        public bool IsOpened => CurrentInfoImage?.Equals(InfoImageOpened) ?? false;

        public ICommand ChangeState { get; }

        public IColor CurrentInfoImageColor
        {
            get => Get<IColor>();
            private set => Set(value);
        }

        public IColor CurrentTitleImageColor
        {
            get => Get<IColor>();
            private set => Set(value);
        }

        public IColor CurrentTextColor
        {
            get => Get<IColor>();
            private set => Set(value);
        }

        public IImage TitleImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public IImage CurrentInfoImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public IImage InfoImageClosed
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public IImage InfoImageOpened
        {
            get => Get<IImage>();
            set => Set(value);
        }
    }
}
