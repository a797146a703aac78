/*
 * Shows a titled text popup that closes itself. Once presentation completes, it reports the text
 * to the user tracker when the feature flag allows, then starts CloseAfterTime without awaiting
 * it. CloseAfterTime waits three seconds on a cancellation token and dismisses in its finally
 * block, so CloseDialogCommand closes early just by cancelling that token. Setup is expected to
 * run before presentation so that the tracked text and displayed fields are set.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels
{
    /// <inheritdoc cref="IInfoDialogViewModel"/>
    public class InfoDialogViewModel : ViewModel, IInfoDialogViewModel
    {
        /// <summary>
        /// closing time after which the info popup will automatically close
        /// </summary>
        private const int ClosingTime = 3000; //3 seconds

        /// <summary>
        /// Created once per instance; once it has been cancelled, any later wait on it ends at
        /// once.
        /// </summary>
        private readonly CancellationTokenSource _closeAutomaticallyCts;

        /// <summary>
        /// -1 is used when Setup receives no position.
        /// </summary>
        public int YPosition { get; set; } = -1;

        public InfoDialogViewModel(ICoreApp coreApp) : base(coreApp)
        {
            _closeAutomaticallyCts = new CancellationTokenSource();
        
            // The command does not dismiss by itself: cancelling ends the delay in CloseAfterTime,
            // and its finally block dismisses. If CloseAfterTime has not started yet, it will
            // dismiss as soon as it does start.
            CloseDialogCommand = new ActionCommand(() =>
            {
                _closeAutomaticallyCts.Cancel();
            });
        }

        /// <summary>
        /// Not user dismissable, so closing goes through the command or the timeout.
        /// </summary>
        public override bool IsUserDismissable { get; } = false;

        public ICommand CloseDialogCommand { get; }
        
        public string CloseDialogButtonTestAutomationId => UITestAutomation.InfoDialogView.InfoDialogCloseButtonAutomationId;

        /// <summary>
        /// Property which will display some text in the info popup
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Only the Name of the automation id is stored.
        /// </summary>
        public void Setup(string title, string text, IUITestAutomationId testAutomationId, int yPosition = -1)
        {
            Title = title;
            Text = text;
            TestAutomationId = testAutomationId.Name;
            YPosition = yPosition;
        }

        public async Task CloseAfterTime()
        {
            try
            {
                // Task.Delay throws TaskCanceledException when the token is cancelled; catching it
                // turns cancellation into a normal early close.
                await Task.Delay(ClosingTime, _closeAutomaticallyCts.Token);
            }
            catch (TaskCanceledException)
            {
                //ignored
            }
            finally
            {
                // Dismissal sits in finally, so it runs after the full 3000 ms, after a cancel,
                // and also when any other exception leaves the try.
                await Presenter.DismissDialogAsync(this);
            }
            
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // The tracker is asked only when the feature flag allows it, and a null tracker
            // service is skipped.
            if (CoreApp.GetService<IFeatureFlags>().HasUserTracker)
            {
                CoreApp.GetService<IUserTracker>()?.TrackErrors(Text);
            }
            await base.OnNotifyPresentationCompletedAsync();

            // Not awaited, so the presentation-completed step finishes without waiting for the
            // three-second timeout.
            CloseAfterTime().DoNotWait(CoreApp.AppLog);
        }
    }
}
