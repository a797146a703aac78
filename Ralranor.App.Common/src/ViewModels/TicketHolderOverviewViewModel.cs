/*
 * Builds and runs the picker dialog for choosing a ticket holder. The list is filled once the
 * dialog has been presented, and the list is also where ticket holders are created and deleted.
 * Setting Parameter fixes both the starting holder and the current selection, and it must happen
 * before presentation because CreateDatasource and the create and delete paths read its
 * TicketHolderConfig. The list holds holder items with the activated one moved to the top, then a
 * spacer, then a create button. Picking a holder stores it in SelectedTicketHolder and dismisses
 * the dialog, so the caller can read TicketHolderChanged afterwards.
 */
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using TicketHolderParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder.TicketHolderParameter;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels
{
    public class TicketHolderOverviewViewModel : MenuViewModel, ITicketHolderOverviewViewModel
    {
        /// <summary>
        /// Backing list for MenuItems. Holder items come first and the spacer and create button
        /// follow, so index 0 is the activated holder whenever any holder exists.
        /// </summary>
        private readonly ObservableList<MenuItem> _menuItemList;
        /// <summary>
        /// Holder captured when Parameter was set, used as the reference point for
        /// TicketHolderChanged and for marking which item starts activated.
        /// </summary>
        private TicketHolder _initialTicketHolder;
        private readonly TicketHolderHelper _ticketHolderHelper;
        private readonly ITicketingServiceApp _ticketingService;
        private readonly IPlatformService _platformService;
        private readonly IUserStorage _userStorage;

        private TicketHolderParameter _parameter;
        public TicketHolderParameter Parameter
        {
            get { return _parameter; }
            // Assigning both fields from the same value makes TicketHolderChanged false until a
            // different holder is picked. A null parameter leaves both null.
            set
            {
                _parameter = value;
                _initialTicketHolder = _parameter?.CurrentTicketHolder;
                SelectedTicketHolder = _parameter?.CurrentTicketHolder;
            }
        }

        public TicketHolderOverviewViewModel(ICoreApp coreApp, TicketHolderHelper ticketHolderHelper, ITicketingServiceApp ticketingServiceApp, IPlatformService platformService, IUserStorage userStorage) : base(coreApp)
        {
            _menuItemList = new ObservableList<MenuItem>();
            _ticketHolderHelper = ticketHolderHelper;
            _ticketingService = ticketingServiceApp;
            _platformService = platformService;
            _userStorage = userStorage;

            Title = GetResString(Text.TICKET_HOLDER_DESCRIPTION);
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });
            Header = GetResString(Text.TICKET_HOLDER_DESCRIPTION);
            DetailText = GetResString(Text.TICKET_HOLDER_OVERVIEW_DESCRIPTION);

            Config.TitleStyle = MenuViewModelTitleStyle.HEADER;

            // Acts only when the first command parameter is a TicketHolderMenuItem whose
            // TicketHolder is non-null. Any other input is ignored and the dialog stays open.
            SelectTicketHolderCommand = new AsyncCommand(async (s, param) =>
            {
                if ((param.FirstOrDefault() as TicketHolderMenuItem) is TicketHolderMenuItem selectedTicketHolder)
                {
                    if (selectedTicketHolder.TicketHolder is TicketHolder ticketHolder)
                    {
                        await SelectTicketHolder(ticketHolder);
                    }
                }
            });

            // Swipe or delete actions on the data source are routed to DeleteItemTask, whose bool
            // result reports whether the item was really removed.
            MenuItems = new InMemoryDataSource<MenuItem>(_menuItemList)
            {
                DeleteItemTask = (item) =>
                {
                    return DeleteItemTask(item);
                }
            };
        }

        public Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder.TicketHolder SelectedTicketHolder { get; protected set; }
        
        /// <summary>
        /// Compares with != against the holder captured by the Parameter setter, so it becomes true
        /// only after a selection or a deletion replaced SelectedTicketHolder.
        /// </summary>
        public bool TicketHolderChanged
        {
            get => SelectedTicketHolder != _initialTicketHolder;
        }

        public ICommand SelectTicketHolderCommand { get; }

        protected override Task OnNotifyPresentationCompletedAsync()
        {
            // The list is filled in the background without awaiting. The app log is handed to
            // DoNotWait so that failures are not lost silently.
            CreateDatasource().DoNotWait(CoreApp.AppLog);
            return base.OnNotifyPresentationCompletedAsync();
        }

        /// <summary>
        /// Merges the saved holders, the starting holder and the config's default holder into one
        /// list, then sorts it. Example: starting X is not among saved [A, B] and the default is A,
        /// so the list becomes [X (active), A, B]. A is already present, so no separate default
        /// item is added.
        /// </summary>
        private async Task CreateDatasource()
        {
            List<TicketHolderMenuItem> savedTicketHolder = await _ticketHolderHelper.GetSavedItems();

            TicketHolder defaultTicketHolder = await _parameter.TicketHolderConfig.GetDefaultTicketHolder(_ticketingService, _userStorage);

            TicketHolderMenuItem selectedInitialTicketHolder = new TicketHolderMenuItem(CoreApp, _initialTicketHolder)
            {
                IsActivatedTicketHolder = true,
            };

            List<TicketHolderMenuItem> ticketHolderList = new List<TicketHolderMenuItem>();

            // If the starting holder is one of the saved items, that saved item is flagged as
            // active. Otherwise a separate activated item is added for it, but only when it is
            // non-null.
            TicketHolderMenuItem selectedSavedTicketHolder = savedTicketHolder.FirstOrDefault(holder => holder.TicketHolder == _initialTicketHolder);
            if (selectedSavedTicketHolder != null)
            {
                selectedSavedTicketHolder.IsActivatedTicketHolder = true;
            }
            else
            {
                if (_initialTicketHolder != null)
                {
                      ticketHolderList.Add(selectedInitialTicketHolder);
                }
            }
          




            ticketHolderList.AddRange(savedTicketHolder);
            // The default holder is appended only when no item wraps it yet, so it is never listed
            // twice.
            if (ticketHolderList.FirstOrDefault(holder => holder.TicketHolder == defaultTicketHolder) == null)
            {
                ticketHolderList.Add(new TicketHolderMenuItem(CoreApp, defaultTicketHolder));
            }

            // put the active item on top of the list
            ticketHolderList = ticketHolderList.OrderByDescending(holder => holder.IsActivatedTicketHolder).ToList();
            
            _menuItemList.AddRange(ticketHolderList);

            
            StyledPlaceholderMenuItem spacer = new StyledPlaceholderMenuItem(CoreApp);
            // The extra spacing is applied on iOS only. Other platforms keep the spacer's own
            // setting.
            if (_platformService.GetPlatform() == Platform.Ios)
            {
                spacer.Spacing = 80;
            }
            _menuItemList.Add(spacer);

            _menuItemList.Add(new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = UITestAutomation.TicketHolderOverviewView.AddNewTicketHolderButtonTestAutomationid,
                Title = GetResString(Text.CREATE_NEW_TICKET_HOLDER),
                ButtonCommand = new AsyncCommand(async () =>
                {
                    await CreateNewTicketHolder();
                })
            });
        }

        /// <summary>
        /// Opens the create dialog with the same config and continues after it closes. A null
        /// CreatedTicketHolder means nothing was created, and the method does nothing.
        /// </summary>
        private async Task CreateNewTicketHolder()
        {
            ICreateNewTicketHolderViewModel createTicketHolderVm = CoreApp.GetService<ICreateNewTicketHolderViewModel>();
            createTicketHolderVm.TicketHolderConfig = _parameter.TicketHolderConfig;
            await Presenter.PresentDialogAsync(createTicketHolderVm);

            if (createTicketHolderVm.CreatedTicketHolder != null)
            {
                TicketHolderMenuItem newTicketHolder = _ticketHolderHelper.CreateModelFromDataBaseModel(createTicketHolderVm.CreatedTicketHolder);

                // If the created holder is already listed, it is only activated and not stored
                // again. Otherwise it is saved through the helper, appended, and then moved to the
                // top by ActivateTicketHolder.
                if (_menuItemList.FirstOrDefault(item => (item as TicketHolderMenuItem) is TicketHolderMenuItem holderItem && holderItem.TicketHolder == createTicketHolderVm.CreatedTicketHolder)
                    is TicketHolderMenuItem existingTicketHolder)
                {
                    ActivateTicketHolder(existingTicketHolder);
                }
                else
                {
                    await _ticketHolderHelper.AddTicketHolder(newTicketHolder);
                    _menuItemList.Add(newTicketHolder);
                    ActivateTicketHolder(newTicketHolder);
                }

                // The newly built item's TicketHolder is passed even in the existing-item branch.
                // SelectTicketHolder dismisses this dialog as well.
                if (createTicketHolderVm.ShouldBeSelected)
                {
                    await SelectTicketHolder(newTicketHolder.TicketHolder);
                }
            }
        }

        /// <summary>
        /// Sets the activated flag on each holder item by comparing TicketHolder values, so exactly
        /// the matching items are flagged. It then moves the given item to index 0.
        /// </summary>
        private void ActivateTicketHolder(TicketHolderMenuItem item)
        {
            foreach (MenuItem menuItem in _menuItemList)
            {
                if (menuItem is TicketHolderMenuItem holderItem)
                {
                    holderItem.IsActivatedTicketHolder = item.TicketHolder == holderItem.TicketHolder;
                }
            }

            _menuItemList.Remove(item);
            _menuItemList.Insert(0, item);
            
            OnPropertyChanged(nameof(MenuItems));
        }

        private async Task SelectTicketHolder(TicketHolder ticketHolder)
        {
            // A null holder is ignored, which leaves both the selection and the dialog unchanged.
            if (ticketHolder != null)
            {
                SelectedTicketHolder = ticketHolder;
                await Presenter.DismissDialogAsync(this);
            }
        }

        /// <summary>
        /// Returns true only after a successful delete. The default holder is refused, and a failed
        /// delete is rolled back; both of those cases show an info dialog and return false.
        /// </summary>
        private async Task<bool> DeleteItemTask(object item)
        {
            if (item is TicketHolderMenuItem ticketHolderItem)
            {
                TicketHolder defaultTicketHolder = await _parameter.TicketHolderConfig.GetDefaultTicketHolder(_ticketingService, _userStorage);

                string infoDialogText = GetResString(Text.TICKET_HOLDER_DELETING_ERROR);
                // The index is recorded before removal so that a failed delete can put the item
                // back at the same place.
                int position = _menuItemList.IndexOf(ticketHolderItem);
                if (ticketHolderItem.TicketHolder == defaultTicketHolder)
                {
                    infoDialogText = GetResString(Text.TICKET_HOLDER__ACCOUNT_HOLDER_DELETING_ERROR);
                }
                else
                {
                    // The item is removed before the delete call is awaited, so the list updates
                    // at once and is restored only if the helper reports failure.
                    _menuItemList.Remove(ticketHolderItem);
                    OnPropertyChanged(nameof(MenuItems));

                    bool success = await _ticketHolderHelper.DeleteTicketHolder(ticketHolderItem.TicketHolder);
                    if (success)
                    {
          
                        // After deleting [A (active), B, C] at A, B becomes first, activated and
                        // selected. If no holder is left, the first item is the spacer and the
                        // selection is left unchanged.
                        if (_menuItemList.FirstOrDefault() is TicketHolderMenuItem holderItem)
                        {
                            ActivateTicketHolder(holderItem);
                            SelectedTicketHolder = holderItem.TicketHolder;
                        }

                        return true;
                    }
                    else
                    {
                        _menuItemList.Insert(position,ticketHolderItem);
                        OnPropertyChanged(nameof(MenuItems));
                    }
                }

                IInfoDialogViewModel infoDialogVm = CoreApp.GetService<IInfoDialogViewModel>();
                infoDialogVm.Setup(infoDialogText, infoDialogText, UITestAutomation.TICKET_HOLDER_DELETING_ERROR);
                await Presenter.PresentDialogAsync(infoDialogVm);
            }

            return false;
        }
    }
}
