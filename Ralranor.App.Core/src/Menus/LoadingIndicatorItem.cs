/*
 * A menu entry for a loading indicator that starts out visible.
 */
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    public class LoadingIndicatorItem : MenuItem
    {
        protected LoadingIndicatorItem()
        {
            IsVisible = VisibilityState.Visible;
        }
    }
}
