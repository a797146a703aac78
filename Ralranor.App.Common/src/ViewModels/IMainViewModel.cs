/*
 * Contract for the main tab host: an observable list of tab view models, the current index and
 * tab, and an index-changed event.
 */
namespace Ralranor.App.Common.ViewModels
{
    using System;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Collections;

    public interface IMainViewModel : IViewModel
    {
        ObservableList<IViewModel> Tabs { get; }

        IViewModel CurrentTabViewModel { get; }

        int CurrentTabIndex { get; set; }

        event EventHandler TabIndexChanged;
    }
}
