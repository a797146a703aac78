/*
 * Holds the images shown when asking for location or notification permission.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Settings
{
    public class AskPermissionDialogConfig
    {
		public IImage AskLocationImage { get; set;  }
        public IImage AskNotificationImage { get; set; }
    }
}
