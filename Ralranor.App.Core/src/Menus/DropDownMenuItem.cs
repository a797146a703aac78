/*
 * Describes a menu entry with a drop-down choice: a data source of options, the selected object
 * and its position, each kept in the Get/Set store inherited from MonitoredObject.
 */
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    public class DropDownMenuItem : MenuItem
    {
        protected DropDownMenuItem()
        {
        }

        public IDataSource ListSelections
        {
            get { return Get<IDataSource>(); }
            set { Set(value); }
        }

        public object SelectedItem
        {
            get { return Get<object>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Stored apart from SelectedItem, and nothing here keeps the two in step.
        /// </summary>
        public int SelectedItemPosition
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

    }
}
