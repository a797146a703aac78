/*
 * Holds the background and foreground colors and the float spacing and margin values used to lay
 * out a user notification. The class is a plain settings bag with no behavior.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.ViewModels
{
    public class UserNotificationConfig
    {
        public IColor ColorBackground { get; set; }
        public IColor ColorForeground { get; set; }
        public float ButtonSpacing { get; set; }
        public float TextSpacing { get; set; }
        public float TextMarginLeading { get; set; }
        public float TextMarginTrailing { get; set; }
        public float ContentMarginLeading { get; set; }
        public float ContentMarginTrailing { get; set; }
        public float ContentMarginTop { get; set; }
        public float ContentMarginBottom { get; set; }
    }
}
