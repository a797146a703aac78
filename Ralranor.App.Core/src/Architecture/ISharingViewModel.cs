/*
 * View model contract with change notification and a settable array of items to share.
 */
using System.ComponentModel;

namespace Ralranor.App.Core.Architecture
{
    public interface ISharingViewModel : IViewModel, INotifyPropertyChanged
    {
        object[] ItemsToShare { get; set; }
    }
}
