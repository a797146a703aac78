/*
 * Implements a single-choice radio list. One SelectItemCommand, built in the RadioButtonMenuItem
 * constructor, is handed to every RadioButtonElement when Items is set. Selecting any element
 * therefore runs the same logic, which unchecks every checked element and checks the chosen one.
 */
using System.Linq;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Storage.DataSources;

namespace Ralranor.App.Core.Menus
{
    public class RadioButtonMenuItem : MenuItem
    {
        protected RadioButtonMenuItem()
        {
            SelectItemCommand = new ActionCommand(this, (cmd, param) =>
            {
                // The parameter is read as a collection whose first entry must be a
                // RadioButtonElement; null or any other entry is ignored.
                if (!(param?.FirstOrDefault() is RadioButtonElement item))
                    return;

                if (Equals(CurrentSelectedItem, item))
                    return;

                // ToList snapshots the checked elements before changing them. Items is read at
                // execution time, so a replaced list is the one cleared.
                Items.Where(x => x.Checked).ToList().ForEach(x => x.Checked = false);

                _currentSelectedItem = item;
                item.Checked = true;
            });
        }

        public RadioButtonElement CurrentSelectedItem
        {
            get => _currentSelectedItem;
            // Null is ignored, so the selection can't be cleared here. A non-null value goes
            // through the command so the Checked flags update. The field is also set directly,
            // which covers a null command.
            set
            {
                if (value != null)
                {
                    SelectItemCommand?.Execute(value);
                    _currentSelectedItem = value;
                }
            }
        }

        /// <summary>
        /// Command which will be called when the user selects a new radio item.
        /// </summary>
        public ICommand SelectItemCommand
        {
            get => Get<ICommand>();
            set => Set(value);
        }

        public IDataSource<RadioButtonElement> Items
        {
            get => Get<IDataSource<RadioButtonElement>>();
            set
            {
                Set(value);
                foreach (var item in Items)
                {
                    item.SelectItemCommand = SelectItemCommand;
                }
            }
        }

        #region private

        private RadioButtonElement _currentSelectedItem;

        #endregion
    }

    public class RadioButtonElement : MonitoredObject
    {
        public ICommand SelectItemCommand
        {
            get => Get<ICommand>();
            set => Set(value);
        }

        public string Text
        {
            get => Get<string>();
            set => Set(value);
        }

        public bool Checked
        {
            get => Get<bool>();
            set => Set(value);
        }

        public string TestAutomationId { get; set; }
    }
}
