/*
 * Contracts for showing a command's progress and its outcome. ICommandProgressViewModel is bound
 * to an ICommand and exposes status text, visibility states, a status image, and animation names
 * for the loading, done and aborted states; it is attached and detached asynchronously.
 * ICommandStatusConfig supplies done and aborted images, animation names including a dark loading
 * variant, and waiting durations.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Commands
{
    public interface ICommandProgressViewModel : IViewModel
    {
        /// <summary>
        /// UserService assigns this before calling Execute on the command.
        /// </summary>
        ICommand Command { get; set; }
        bool RedirectExternal { get; set; }
        bool IsLottieProgressAnimation { get; }
        bool ShouldPlayHapticFeedback { get; set; }
        string Status { get; set; }
        VisibilityState InProgressVisibility { get; }
        VisibilityState ImageStatusIndicationVisibility { get; }
        VisibilityState LottieStatusIndicationVisibility { get; }
        IImage StatusIndicationImage { get; }
        string LoadingAnimation { get; set; }
        string DoneAnimation { get; set; }
        string AbortedAnimation { get; set; }
        string StatusIndicationAnimation { get; }

        Task Attach();
        Task Detach();
        TaskCompletionSource<bool> CommandTcs { get; }
    }

    public interface ICommandStatusConfig
    {
        IImage DoneImage { get; }
        IImage AbortedImage { get; }
        int StatusWaitingAnimationDuration { get; set; }
        int StatusWaitingImageDuration { get; set; }
        string LoadingAnimationName { get; set; }
        string LoadingAnimationDarkName { get; set; }
        string DoneAnimationName { get; set; }
        string AbortedAnimationName { get; set; }
    }
}
