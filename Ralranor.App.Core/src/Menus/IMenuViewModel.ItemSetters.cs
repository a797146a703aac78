/*
 * Part of the menu view model contract with setters for three item lists: the main items and the
 * static top and bottom items.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Storage.DataSources;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralranor.App.Core.Menus
{
    public partial interface IMenuViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {

        void SetItems(IList<MenuItem> items);
        void SetStaticTopItems(IList<MenuItem> items);
        void SetStaticBottomItems(IList<MenuItem> items);
    }
}
