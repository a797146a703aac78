using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Entry for picking one item from a plain object list.
    /// </summary>
    public class ListSelectionMenuItem : MenuItem
    {
        protected ListSelectionMenuItem()
        {
            // Both commands start as no-ops, so binding them before setup does nothing.
            HelpCommand = new ActionCommand(() => { });
            ListSelectionCommand = new ActionCommand(() => { });
        }

        public List<object> ListSelections {
            get { return Get<List<object>>(); }
            set { Set(value); }
        }

        public ICommand ListSelectionCommand { 
            get { return Get<ICommand>(); }
            set { Set(value); } 
        }

        /// <summary>
        /// The hint telling the user that he should select an item from the list.
        /// </summary>
        public string Hint
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// The selected item from the list.
        /// </summary>
        public object SelectedItem
        {
            get { return Get<object>(); }
            set { Set(value); }
        }

        /// <summary>
        /// A command for the icon to show a tip.
        /// </summary>
        public ICommand HelpCommand
        {
            get { return Get<ICommand>(); }
            set { Set(value); }
        }
    }
}
