/*
 * Models a toggle menu item whose commands start as no-ops. Taps on the title or the subtitle are
 * forwarded to TouchCommand. ChangeStateProgrammatically changes State while StateChangedCommand
 * is marked as not executable, and runs that command afterwards only when asked.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    public class SwitchItem : MenuItem
    {
        protected SwitchItem()
        {
            TouchCommand = new ActionCommand(() => { });
            StateChangedCommand = new ActionCommand(() => { });

            // Both lambdas read TouchCommand when they run, so assigning a new TouchCommand later
            // redirects title and subtitle taps to it.
            TitleCommand = new AsyncCommand(async () => { await TouchCommand.Execute(); });
            SubtitleCommand = new AsyncCommand(async () => { await TouchCommand.Execute(); });
        }

        public bool State
        {
            get => Get<bool>();
            set => Set(value);
        }

        public float TitleSize
        {
            get => Get<float>();
            set => Set(value);
        }

        public float SubtitleSize
        {
            get => Get<float>();
            set => Set(value);
        }

        public VisibilityState SubtitleVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public ICommand StateChangedCommand
        {
            get => Get<ICommand>();
            set => Set(value);
        }

        public ICommand TitleCommand
        {
            get => Get<ICommand>();
            set => Set(value);
        }

        public ICommand SubtitleCommand
        {
            get => Get<ICommand>();
            set => Set(value);
        }

        public ICommand TouchCommand
        {
            get => Get<ICommand>();
            set => Set(value);
        }

        public async Task ChangeStateProgrammatically(bool newState, bool executeCommand = false)
        {
            // CanExecute is set back to true afterwards whatever its earlier value was; if the
            // State setter throws, it stays false.
            StateChangedCommand.CanExecute = false;
            State = newState;
            StateChangedCommand.CanExecute = true;

            if (executeCommand) await StateChangedCommand.Execute();
        }
    }
}
