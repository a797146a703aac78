/*
 * Shows a progress dialog for one command that the user cannot dismiss, then shows the command's
 * success or failure. Assigning Command subscribes to the command's property changes and adds
 * Before and After to its before and after task lists. Before presents the dialog. After swaps to
 * the done or aborted image or Lottie animation, completes CommandTcs, waits the configured
 * duration, dismisses the dialog and removes every hook it added. Lottie JSON for the loading,
 * done and aborted states is read once in the constructor, and Attach and Detach let callers drive
 * the same steps by hand.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Common.Commands
{
    public class CommandProgressViewModel : ViewModel, ICommandProgressViewModel
    {
        /// <summary>
        /// Recreated on every Command assignment and completed in After with the command's
        /// Successfull value, so awaiting it yields true for done and false for aborted.
        /// </summary>
        public TaskCompletionSource<bool> CommandTcs { get; set; }

        private readonly ICommandStatusConfig _config;

        private readonly IFeatureFlags _featureflags;

        private readonly IHapticFeedbackService _hapticFeedbackService;

        private readonly IPlatformResourceService _resourceService;

        private readonly IPlatformService _platformService;

        private ICommand _command;

        public ICommand Command
        {
            get => _command;
            // A StatusCode, when set, overrides the plain Status text with its resource string.
            set
            {
                _command = value;
                Status = _command.Status;
                if (_command.StatusCode != null)
                {
                    Status = GetResString(_command.StatusCode);
                }

                // A fresh source for each command, so a result completed for a previous command is
                // not seen by the new one.
                CommandTcs = new TaskCompletionSource<bool>();
                _command.PropertyChanged += CommandOnPropertyChanged;
                _command.BeforeExecuteTasks.Add(Before);
                _command.AfterExecuteTasks.Add(After);
            }
        }

        public VisibilityState InProgressVisibility { get => Get<VisibilityState>(); private set => Set(value); }

        public VisibilityState ImageStatusIndicationVisibility { get => Get<VisibilityState>(); private set => Set(value); }

        public VisibilityState LottieStatusIndicationVisibility { get => Get<VisibilityState>(); private set => Set(value); }

        public IImage StatusIndicationImage { get => Get<IImage>(); private set => Set(value); }

        public string Status { get => Get<string>(); set => Set(value); }

        public bool ShouldPlayHapticFeedback { get; set; }

        public string LoadingAnimation { get; set; }

        public string DoneAnimation { get; set; }

        public string AbortedAnimation { get; set; }

        public string StatusIndicationAnimation { get => Get<string>(); private set => Set(value); }

        public override bool IsUserDismissable => false;

        /// <summary>
        /// True when a loading animation name is configured, whether or not its JSON could be
        /// loaded.
        /// </summary>
        public bool IsLottieProgressAnimation => !string.IsNullOrWhiteSpace(_config?.LoadingAnimationName);
        public bool RedirectExternal { get; set; } = false;

        public CommandProgressViewModel(ICoreApp coreApp, ICommandStatusConfig commandStatusConfig, IFeatureFlags featureFlags, IHapticFeedbackService hapticFeedbackService, IPlatformResourceService platformResourceService, IPlatformService platformService)
            : base(coreApp)
        {
            _config = commandStatusConfig;
            _featureflags = featureFlags;
            _hapticFeedbackService = hapticFeedbackService;
            _resourceService = platformResourceService;
            _platformService = platformService;

            InProgressVisibility = VisibilityState.VISIBLE;
            ImageStatusIndicationVisibility = VisibilityState.INVISIBLE;
            LottieStatusIndicationVisibility = VisibilityState.INVISIBLE;
            LoadLottieFiles();
        }

        /// <summary>
        /// Each animation stays null when its name is blank, the resource is missing or empty, or
        /// the decoded UTF-8 text is whitespace; After then falls back to the static image for done
        /// and aborted.
        /// </summary>
        private void LoadLottieFiles()
        {
            string name = _config.LoadingAnimationName;

            // On iOS, with both loading names set, the dark variant is used for any interface
            // style other than Light; elsewhere the plain loading name is used.
            if (_platformService.GetPlatform() == Platform.Ios && !string.IsNullOrWhiteSpace(_config.LoadingAnimationName) && !string.IsNullOrWhiteSpace(_config.LoadingAnimationDarkName)) {
                name = base.CoreApp.GetService<IAppContext>().GetCurrentUserInterfaceStyle() == UserInterfaceStyle.Light ? _config.LoadingAnimationName : _config.LoadingAnimationDarkName;
            }

            if (!string.IsNullOrWhiteSpace(name))
            {
                // Exception fallback, no json or json empty - might throw exception
                byte[] content = _resourceService.GetContent(name, "json", "Lottie");

                if (content != null && content.Length > 0)
                {
                    string jsonString = System.Text.Encoding.UTF8.GetString(content);

                    if (!string.IsNullOrWhiteSpace(jsonString))
                    {
                        LoadingAnimation = jsonString;
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(_config.DoneAnimationName))
            {
                byte[] content = _resourceService.GetContent(_config.DoneAnimationName, "json", "Lottie");

                if (content != null && content.Length > 0)
                {
                    string jsonString = System.Text.Encoding.UTF8.GetString(content);

                    if (!string.IsNullOrWhiteSpace(jsonString))
                    {
                        DoneAnimation = jsonString;
                    }
                }
            }

            if (!string.IsNullOrWhiteSpace(_config.AbortedAnimationName))
            {
                byte[] content = _resourceService.GetContent(_config.AbortedAnimationName, "json", "Lottie");

                if (content != null && content.Length > 0)
                {
                    string jsonString = System.Text.Encoding.UTF8.GetString(content);

                    if (!string.IsNullOrWhiteSpace(jsonString))
                    {
                        AbortedAnimation = jsonString;
                    }
                }
            }
        }

        private void CommandOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof yields the bare member names "Status" and "StatusCode", which are compared
            // against the raised property name.
            if (e.PropertyName == nameof(_command.Status))
            {
                Status = _command.Status;
            }

            if (e.PropertyName == nameof(_command.StatusCode))
            {
                Status = GetResString(_command.StatusCode);
            }
        }

        private async Task Before()
        {
            // Haptics are prepared only when the caller asked for them and the feature flag allows
            // it.
            if (ShouldPlayHapticFeedback && _featureflags.HasHapticFeedback)
            {
                _hapticFeedbackService.PrepareForHapticFeedback();
            }

            await Presenter.PresentNonBlockingDialogAsync(this);
        }

        /// <summary>
        /// Cleanup runs only after the delay, so status changes raised during the wait still update
        /// Status and the dialog stays until the delay ends.
        /// </summary>
        private async Task After()
        {
            // 1. Set state of viewmodel to completed
            InProgressVisibility = VisibilityState.INVISIBLE;

            int waitingDuration;

            // 2. Select correct onscreen animation based on command success and whether Lottie animations are provided or if we use a static image.
            if (ShouldPlayHapticFeedback && _featureflags.HasHapticFeedback)
            {
                FeedbackType feedbackType = _command.Successfull ? FeedbackType.SUCCESS : FeedbackType.CRITICAL_ERROR;
                _hapticFeedbackService.PrepareForHapticFeedback();
                _hapticFeedbackService.TriggerFeedBackOfType(feedbackType);
            }

            if (_command.Successfull)
            {
                bool hasDoneLottie = !string.IsNullOrWhiteSpace(DoneAnimation);

                // Example: with DoneAnimation loaded and StatusWaitingAnimationDuration 1500, the
                // Lottie view shows, the image hides and the dialog stays 1500 ms; with no done
                // JSON, the image shows for StatusWaitingImageDuration instead.
                waitingDuration = hasDoneLottie ? _config.StatusWaitingAnimationDuration : _config.StatusWaitingImageDuration;
                LottieStatusIndicationVisibility = hasDoneLottie ? VisibilityState.VISIBLE : VisibilityState.INVISIBLE;
                ImageStatusIndicationVisibility = hasDoneLottie ? VisibilityState.INVISIBLE : VisibilityState.VISIBLE;
                StatusIndicationAnimation = DoneAnimation;
                StatusIndicationImage = _config.DoneImage;
                // TrySetResult leaves an already completed source as it is instead of throwing, so
                // a repeated After, such as one through Detach, does not fault here.
                CommandTcs.TrySetResult(true);
            }
            else
            {
                bool hasAbortedLottie = !string.IsNullOrWhiteSpace(AbortedAnimation);

                waitingDuration = hasAbortedLottie ? _config.StatusWaitingAnimationDuration : _config.StatusWaitingImageDuration;
                LottieStatusIndicationVisibility = hasAbortedLottie ? VisibilityState.VISIBLE : VisibilityState.INVISIBLE;
                ImageStatusIndicationVisibility = hasAbortedLottie ? VisibilityState.INVISIBLE : VisibilityState.VISIBLE;
                StatusIndicationAnimation = AbortedAnimation;
                StatusIndicationImage = _config.AbortedImage;
                CommandTcs.TrySetResult(false);
            }

            // 3. Apply image corresponding to command result & wait for animation to complete.
            StatusIndicationImage = _command.Successfull ? _config.DoneImage : _config.AbortedImage;
            // With the default CommandStatusConfig both durations are 0, so the dialog is
            // dismissed without a visible pause.
            await Task.Delay(waitingDuration);

            // 4. Clean up event subscriptions and dismiss dialog
            _command.PropertyChanged -= CommandOnPropertyChanged;
            await Presenter.DismissDialogAsync(this);
            _command.BeforeExecuteTasks.Remove(Before);
            _command.AfterExecuteTasks.Remove(After);

            // Called whether or not haptic feedback was prepared.
            _hapticFeedbackService.ReleaseHapticGenerator();
        }

        /// <summary>
        /// Invokes the command's before-execute tasks, among them Before, which presents this
        /// dialog.
        /// </summary>
        public Task Attach()
        {
            return _command.InvokeBeforeExecute();
        }

        /// <summary>
        /// Runs the completion steps directly, using the command's current Successfull value to
        /// pick the result.
        /// </summary>
        public Task Detach()
        {
            return After();
        }
    }
}
