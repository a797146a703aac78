namespace Ralranor.App.Common.ViewModels
{
    using System;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Collections;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Utilities;

    /// <summary>
    /// Viewmodel for pages that have tabs.
    /// </summary>
    public interface IPagingViewModel : IViewModel
    {
        /// <summary>
        /// Index into Tabs of the visible page.
        /// </summary>
        int CurrentTabIndex { get; set; }

        IViewModel CurrentTabViewModel { get; }

        VisibilityState TabIndicatorVisibility { get; set; }

        ObservableList<IViewModel> Tabs { get; }

        /// <summary>
        /// The same tabs as Tabs, as a data source for list views.
        /// </summary>
        IDataSource<IViewModel> TabsDataSource { get; }

        /// <summary>
        /// Checks if there is a tab of given type.
        /// </summary>
        /// <param name="type">Type to check.</param>
        /// <returns>True if type is being shown.</returns>
        bool ShowTab(Type type);
    }
}
