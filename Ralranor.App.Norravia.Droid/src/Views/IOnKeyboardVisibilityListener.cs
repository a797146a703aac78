/*
 * Declares one callback that receives a boolean visibility flag whenever notified.
 */
namespace Ralranor.App.Norravia.Droid.Views
{
    public interface IOnKeyboardVisibilityListener
    {
        void OnVisibilityChanged(bool visible);
    }
}
