/*
 * Default settings read by CommandProgressViewModel: a checkmark image for success, a close icon
 * for failure, zero waiting durations and no Lottie animation names. With these values the
 * progress dialog uses static images and is dismissed right after it shows the result, unless a
 * caller sets the animation names or durations.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Commands
{
    public class CommandStatusConfig : ICommandStatusConfig
    {
        public CommandStatusConfig()
        {
            this.DoneImage = CommonImageRessource.ICON_CHECKMARK_BIG;
            this.AbortedImage = CommonImageRessource.ICON_NAV_CLOSE;
            this.StatusWaitingAnimationDuration = 0;
            this.StatusWaitingImageDuration = 0;
        }

        public IImage DoneImage { get; }

        public IImage AbortedImage { get; }

        public int StatusWaitingAnimationDuration { get; set; }

        public int StatusWaitingImageDuration { get; set; }

        public string LoadingAnimationName { get; set; }

        public string LoadingAnimationDarkName { get; set; }

        public string DoneAnimationName { get; set; }

        public string AbortedAnimationName { get; set; }
    }
}
