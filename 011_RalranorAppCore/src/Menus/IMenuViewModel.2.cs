using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Storage.DataSources;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Menu with a scrolling item list plus fixed top and bottom sections.
    /// </summary>
    public interface IMenuViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        InMemoryDataSource<MenuItem> MenuItems { get; set; }
        InMemoryDataSource<MenuItem> MenuItemsStaticTop { get; set; }
        InMemoryDataSource<MenuItem> MenuItemsStaticBottom { get; set; }
        string Header { get; set; }
        string DetailText { get; set; }
        IMenuViewModelConfig Config { get; set; }

        /// <summary>
        /// Each setter replaces the content of its own data source only.
        /// </summary>
        void SetItems(IList<MenuItem> items);
        void SetStaticTopItems(IList<MenuItem> items);
        void SetStaticBottomItems(IList<MenuItem> items);
    }
}
