/*
 * Shows the stored connection subscriptions as menu items and lets the user edit or remove them.
 * Removal is only staged: the stored subscriptions change only when the view is dismissed and the
 * user confirms saving. Loading runs after presentation and after each edit. It hides staged
 * removals and writes back the stored list without entries that lack a serialized start or
 * destination.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public class SubscriptionDisplayViewModel: MenuViewModel, ISubscriptionDisplayViewModel
    {
        private readonly SubscriptionDisplayConfig _config;
        private readonly IConnectionSubscriptionService _subscriptionService;

        private readonly ObservableList<MenuItem> _menuItems; 
        public ICommand EditCommand { get; }
        public ICommand DeleteCommand { get; }

        /// <summary>
        /// Holds the ids removed in this session but not yet removed from the service. The list is
        /// never cleared, so these entries stay hidden on every reload.
        /// </summary>
        private readonly List<string> _itemsToDelete;

        public SubscriptionDisplayViewModel(ICoreApp coreApp, SubscriptionDisplayConfig subscriptionDisplayConfig, IConnectionSubscriptionService connectionSubscriptionService) : base(coreApp)
        {
            
            Title = GetResString(Text.CONNECTION_SUBSCRIPTIONS);
            _config = subscriptionDisplayConfig;
            _subscriptionService = connectionSubscriptionService;

            _menuItems = new ObservableList<MenuItem>();
            _itemsToDelete = new List<string>();

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () => await Presenter.DismissDialogAsync(this));

            DeleteCommand = new AsyncCommand(async (sender, parameter) =>
            {
                if (parameter.FirstOrDefault() is SubscriptionDisplayModel sub)
                {
                    _itemsToDelete.Add(sub.Subscription.Id);
                    _menuItems.Remove(sub);
                }
            });

            // Reloads after the edit dialog closes so that changes made there appear.
            EditCommand = new AsyncCommand(async (sender, parameter) =>
            {
                if (parameter.FirstOrDefault() is SubscriptionDisplayModel sub)
                {
                    var addVm = CoreApp.GetService<IAddOrEditSubscriptionViewModel>();
                    addVm.Setup(sub);

                    await Presenter.PresentDialogAsync(addVm);
                    
                    await LoadSubscriptions();
                }
            });
            
            MenuItems = new InMemoryDataSource<MenuItem>(_menuItems);
            // MenuItems wraps this same list, so every change to it raises a property change for
            // MenuItems.
            _menuItems.ListChanged += (sender, eventArgs) =>
            {
                OnPropertyChanged(nameof(MenuItems));
            };

        }

        protected override async Task<bool> OnNotifyDismissAsync()
        {
            if (_itemsToDelete.Count > 0)
            {
                var saveChanges = await Presenter.ShowMessageAsync(GetResString(Text.ASK_FOR_SAVING), GetResString(Text.ALERT), UITestAutomation.ASK_FOR_SAVING, GetResString(Text.YES),GetResString(Text.NO));

                // 0 is taken as the first button passed, YES. Any other answer leaves the stored
                // subscriptions untouched, so the staged removals are dropped along with the view.
                // Removals run one after another, each awaited.
                if (saveChanges == 0)
                {
                    foreach (var itemToDelete in _itemsToDelete)
                    {
                        await _subscriptionService.RemoveSubscription(itemToDelete);
                    }
                }
            }

            return await base.OnNotifyDismissAsync();
        }

        async Task LoadSubscriptions()
        {
            var menuItemsNew = new List<MenuItem>();

            var currentSubs = await _subscriptionService.GetSubscriptions();
            // Entries missing either serialized location cannot be displayed. Staged removals are
            // also left out, so reloading after an edit does not bring them back.
            var validSubs = currentSubs.Where(s => !string.IsNullOrWhiteSpace(s.StartTypedLocationSerialized) && !string.IsNullOrWhiteSpace(s.DestinationTypedLocationSerialized) && !_itemsToDelete.Contains(s.Id));

            // connSubs is a deferred query, so Count() and the foreach each build a fresh set of
            // display models. Only the models from the loop end up in the list.
            var connSubs = validSubs.Select(sub => new SubscriptionDisplayModel(CoreApp, sub, _config));

            if (connSubs.Count() > 0)
            {
                foreach (var displayModel in connSubs)
                {
                    menuItemsNew.Add(displayModel);
                    // Each subscription is followed by a placeholder, so n subscriptions give 2n
                    // items.
                    menuItemsNew.Add(new StyledPlaceholderMenuItem(CoreApp));
                }
            }
            else
            {
                var noItems = GetResString(Text.NO_CONNECTION_SUBSCRIPTION_SAVED);
                var noItemsMenuItem = new StyledTextMenuItem(null)
                    {Text = noItems, TextSize = 16f};

                menuItemsNew.Add(noItemsMenuItem);
            }

            _menuItems.ReplaceAll(menuItemsNew);

            var invalidSubs = currentSubs.Where(s => string.IsNullOrWhiteSpace(s.StartTypedLocationSerialized) || string.IsNullOrWhiteSpace(s.DestinationTypedLocationSerialized));

            if (invalidSubs.Count() > 0)
            {
                // Filters only on the serialized locations, not on _itemsToDelete, so staged
                // removals are written back and stay stored until the user confirms on dismissal.
                // This write happens only when at least one invalid entry was found.
                var validSubList = currentSubs.Where(s => !string.IsNullOrWhiteSpace(s.StartTypedLocationSerialized) && !string.IsNullOrWhiteSpace(s.DestinationTypedLocationSerialized)).ToList();
                await _subscriptionService.SetSubscriptions(validSubList);
            }
        }

        /// <summary>
        /// Loads the subscriptions once the view has been presented, before the base handler runs.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await LoadSubscriptions();
            await base.OnNotifyPresentationCompletedAsync();
        }
    }
}
