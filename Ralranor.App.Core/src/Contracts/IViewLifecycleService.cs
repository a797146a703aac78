/*
 * Contract for a service that raises ViewChanged, passing ViewStateChangedEventArgs, when a view's
 * state changes.
 */
using Ralranor.App.Core.BaseTypes;

namespace Ralranor.App.Core.Contracts
{
	public delegate void ViewStateChangedEvent(object sender, ViewStateChangedEventArgs e);
	
    public interface IViewLifecycleService
    {
        event ViewStateChangedEvent ViewChanged;
    }
}
