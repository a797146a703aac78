/*
 * Backs a menu screen with three item lists (MenuItems, a static top list and a static bottom
 * list) plus header, detail text and back-button settings. Each list is an InMemoryDataSource
 * whose DataSourceChanged event is turned into PropertyChanged for the matching property. Edits
 * inside a list therefore notify listeners just as replacing the list does. The Check* and
 * EnableOrDisableValidityCheck methods look only at TextInputItem entries of MenuItems and ignore
 * the static lists.
 */
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;

namespace Ralranor.App.Core.Menus
{
    public partial interface IMenuViewModel : IBackableViewModel
    {
        string Header { get; set; }
        string DetailText { get; set; }
        InMemoryDataSource<MenuItem> MenuItems { get; set; }
        InMemoryDataSource<MenuItem> MenuItemsStaticTop { get; set; }
        InMemoryDataSource<MenuItem> MenuItemsStaticBottom { get; set; }
        IMenuViewModelConfig Config { get; set; }
        IImage BackImage { get; set; }
    }

    public class MenuViewModel : ViewModel, IMenuViewModel
    {
        public MenuViewModel(ICoreApp coreApp) : base(coreApp)
        {
            // Config is resolved once here through CoreApp; after construction it changes only
            // through its setter.
            Config = CoreApp.GetService<IMenuViewModelConfig>();

            // Start with empty lists so the Check* methods have something to enumerate before
            // SetItems is called.
            MenuItems = new InMemoryDataSource<MenuItem>(new List<MenuItem>());
            MenuItemsStaticTop = new InMemoryDataSource<MenuItem>(new List<MenuItem>());
            MenuItemsStaticBottom = new InMemoryDataSource<MenuItem>(new List<MenuItem>());

            // These handlers are attached to the lists created here. Lists set later through
            // the Set*Items methods get the same handlers there.
            MenuItems.DataSourceChanged += (sender, args) => OnPropertyChanged(nameof(MenuItems));
            MenuItemsStaticTop.DataSourceChanged += (sender, args) => OnPropertyChanged(nameof(MenuItemsStaticTop));
            MenuItemsStaticBottom.DataSourceChanged += (sender, args) =>
                OnPropertyChanged(nameof(MenuItemsStaticBottom));
        }

        public InMemoryDataSource<MenuItem> MenuItems
        {
            get => Get<InMemoryDataSource<MenuItem>>();
            set => Set(value);
        }

        public InMemoryDataSource<MenuItem> MenuItemsStaticTop
        {
            get => Get<InMemoryDataSource<MenuItem>>();
            set => Set(value);
        }

        public InMemoryDataSource<MenuItem> MenuItemsStaticBottom
        {
            get => Get<InMemoryDataSource<MenuItem>>();
            set => Set(value);
        }

        public virtual string Header { get; set; }

        public virtual string DetailText { get; set; }

        public IMenuViewModelConfig Config { get; set; }
        public IImage BackImage { get; set; }
        public ICommand BackCommand { get; set; }
        public bool BackImageHidden { get; set; }

        #region TextInputItem handling

        /// <summary>
        /// The change hook is attached before the source is assigned, so it is in place the moment
        /// the property switches to the new source.
        /// </summary>
        public void SetItems(IList<MenuItem> items)
        {
            var source = new InMemoryDataSource<MenuItem>(items);
            source.DataSourceChanged += (sender, args) => OnPropertyChanged(nameof(MenuItems));
            MenuItems = source;
        }

        public void SetStaticTopItems(IList<MenuItem> items)
        {
            var source = new InMemoryDataSource<MenuItem>(items);
            source.DataSourceChanged += (sender, args) => OnPropertyChanged(nameof(MenuItemsStaticTop));
            MenuItemsStaticTop = source;
        }

        public void SetStaticBottomItems(IList<MenuItem> items)
        {
            var source = new InMemoryDataSource<MenuItem>(items);
            source.DataSourceChanged += (sender, args) => OnPropertyChanged(nameof(MenuItemsStaticBottom));
            MenuItemsStaticBottom = source;
        }

        /// <summary>
        /// Compares the number of required items with the number of those holding non-whitespace
        /// Text. With no required items both counts are 0, so the result is true. Example: two
        /// required items with Text "abc" and "  " give 2 against 1, so the result is false.
        /// </summary>
        public bool CheckAllRequiredTextItemsForInput()
        {
            var textItems = MenuItems.OfType<TextInputItem>().Where(item => item.IsRequired);
            var data = textItems.Where(item => !string.IsNullOrWhiteSpace(item.Text));
            return textItems.Count() == data.Count();
        }

        /// <summary>
        /// False when MenuItems holds no TextInputItem, or when every one has null, empty or
        /// whitespace Text.
        /// </summary>
        public bool CheckIfThereIsAnyInput()
        {
            var textItems = MenuItems.OfType<TextInputItem>();
            var data = textItems.Where(item => !string.IsNullOrWhiteSpace(item.Text));
            return data.Any();
        }

        /// <summary>
        /// Reads each item's stored IsInputValid rather than validating again, and All gives true
        /// for an empty set. While checks are disabled, CheckInput leaves IsInputValid untouched,
        /// so the result reflects the last enabled check.
        /// </summary>
        public bool CheckAllTextFields()
        {
            var textItems = MenuItems.OfType<TextInputItem>();
            return textItems.All(item => item.IsInputValid);
        }

        public bool CheckAllRequiredTextFields()
        {
            var textItems = MenuItems.OfType<TextInputItem>().Where(item => item.IsRequired);
            return textItems.All(item => item.IsInputValid);
        }

        /// <summary>
        /// The IsValidityCheckEnabled setter re-runs CheckInput on each item, so enabling validates
        /// the current text at once and disabling clears errors.
        /// </summary>
        public void EnableOrDisableValidityCheck(bool enable)
        {
            var textItems = MenuItems.OfType<TextInputItem>();

            foreach (var item in textItems)
            {
                item.IsValidityCheckEnabled = enable;
            }
        }

        #endregion
    }
}
