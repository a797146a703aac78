/*
 * Contract for a view that can be dismissed, unbound from its data, or marked as a dialog.
 */
using System.Threading.Tasks;

namespace Ralranor.App.Core.Architecture
{
    public interface IView
    {
        bool IsDialog { get; set; }

        Task DismissView(bool triggeredByDismissAllViews = false);

        void UnbindView();
    }
}
