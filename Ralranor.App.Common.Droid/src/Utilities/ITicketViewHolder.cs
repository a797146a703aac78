/*
 * Contract for rebinding a ticket row to a view model and an item.
 */
using System.ComponentModel;

namespace Ralranor.App.Common.Droid.Utilities
{
    public interface ITicketViewHolder
    {
        void ReBind(INotifyPropertyChanged viewModel, object itemDataModel);
    }
}
