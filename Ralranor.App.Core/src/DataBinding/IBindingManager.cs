/*
 * Contract for an object that holds a list of bindings and manages them: adding them for a view
 * model with an optional item model, building them from views, and rebinding, refreshing or
 * unbinding them.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralranor.App.Core.DataBinding
{
    public interface IBindingManager
    {
        List<Binding> Bindings { get; }
        void AddBindings(INotifyPropertyChanged viewModel, object itemModel, params Binding[] bindings);
        void AddBindings(INotifyPropertyChanged viewModel, params Binding[] bindings);
        void CreateBindings(IEnumerable<object> views);
        void ReBindAll(INotifyPropertyChanged viewModel, object itemModel);
        void RefreshBinding();
        void UnBind();
    }
}
