/*
 * A settings menu entry that lets the user pick which screen the app opens with, and stores the
 * pick as a whole object under one key in a key-value database. The constructor builds the option
 * list once from feature flags and wires the select and help commands. Callers then run
 * LoadCurrentSelectedViewModel to show the stored choice. The static
 * ChangeSelectedStartingViewModelIfNeeded reads the stored entry first and swaps a
 * check-in/check-out choice and a ticket shop choice for each other when the HasCiboNrw flag means
 * the stored one is not offered.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.UITest.Shared.Dordalio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Dordalio.Models
{
    public class StartingViewModelListSelectionMenuItem : StyledListSelectionMenuItem
    {
        /// <summary>
        /// Shared by the static check, the load path and the selection dialog, so all three read
        /// and write the same stored entry.
        /// </summary>
        public const string StartingViewModelDbKey = "StartingViewModel";

        private readonly IKeyValueDatabase _database;
        private readonly IFeatureFlags _featureFlags;

        /// <summary>
        /// List element. Check <see cref="ListSelections"/>
        /// </summary>
        private readonly StartingViewModelListItem _enquiryItem = new StartingViewModelListItem();
        /// <summary>
        /// List element. Check <see cref="ListSelections"/>
        /// </summary>
        private readonly StartingViewModelListItem _stationItem = new StartingViewModelListItem();
        /// <summary>
        /// List element. Check <see cref="ListSelections"/>
        /// </summary>
        private readonly StartingViewModelListItem _walletItem = new StartingViewModelListItem();
        /// <summary>
        /// List element. Check <see cref="ListSelections"/>
        /// </summary>
        private readonly StartingViewModelListItem _myDordalioItem = new StartingViewModelListItem();
        /// <summary>
        /// List element. Check <see cref="ListSelections"/>
        /// </summary>
        private readonly StartingViewModelListItem _ciboItem = new StartingViewModelListItem();
        /// <summary>
        /// List element. Check <see cref="ListSelections"/>
        /// </summary>
        private readonly StartingViewModelListItem _shopItem = new StartingViewModelListItem();

        /// <summary>
        /// The database and flags are resolved before SetListSelections because that method reads
        /// _featureFlags to decide which entries to offer.
        /// </summary>
        public StartingViewModelListSelectionMenuItem(ListSelectionItemColorsModel colors = null) : base(colors)
        {
            _database = CoreApp.Resolve<IKeyValueDatabase>();
            _featureFlags = CoreApp.Resolve<IFeatureFlags>();

            Hint = CoreApp.Resolve<IAppContext>().GetResString(Text.SETTINGS_STARTING_VIEW_MODEL_NAME);
            DropDownImage = DordalioImageRessource.ICON_DROPDOWN;
            HelpImage = CommonImageRessource.ICON_SETTINGS_HELP;
            SetListSelections();
            ListSelectionCommand = new AsyncCommand(SelectItemTask);
            HelpCommand = new AsyncCommand(HelpTask);
        }

        public async Task LoadCurrentSelectedViewModel()
        {
            var selectableStartingViewModel = await ChangeSelectedStartingViewModelIfNeeded().ConfigureAwait(continueOnCapturedContext: false);
            // Both lines fall back to the enquiry entry when the helper returns null, which
            // happens when nothing is stored or when the database or the Dordalio flags cannot be
            // resolved.
            SelectedItem = selectableStartingViewModel ?? _enquiryItem;
            Title = selectableStartingViewModel?.ViewModelName ?? _enquiryItem.ViewModelName;

        }

        /// <summary>
        /// Shows the help text in a message dialog, with the setting's name as its title and a
        /// close button.
        /// </summary>
        private async Task HelpTask()
        {
           await CoreApp.Resolve<IAppContext>().Presenter.ShowMessageAsync(
                CoreApp.Resolve<IAppContext>().GetResString(Text.SETTINGS_STARTING_VIEW_MODEL_HELP_TEXT),
                CoreApp.Resolve<IAppContext>().GetResString(Text.SETTINGS_STARTING_VIEW_MODEL_NAME),
                UITestAutomationDordalio.START_APP_WITH_INFORMATION,
                CoreApp.Resolve<IAppContext>().GetResString(Text.COMMON_CLOSE));
        }

        /// <summary>
        /// Returns null when there is no database, no DordalioFeatureFlags or no stored entry.
        /// Example: a stored CheckInCheckOutViewModel while HasCiboNrw is false is rewritten as
        /// RelationalTicketShopViewModel with the ticket shop title, and a stored shop entry while
        /// HasCiboNrw is true becomes the check-in/check-out entry. Any other stored choice is
        /// returned as it is.
        /// </summary>
        public static async Task<StartingViewModelListItem> ChangeSelectedStartingViewModelIfNeeded()
        {
            StartingViewModelListItem startingVm = null;
            var db = CoreApp.Resolve<IKeyValueDatabase>();
            
            if (db != null)
            {
                // The cast gives null for any other IFeatureFlags implementation, and then nothing
                // is read and null is returned.
                var featureFlags = CoreApp.Resolve<IFeatureFlags>() as DordalioFeatureFlags;
            
                if (featureFlags != null)
                {
                    startingVm = await db.GetValueAsync<StartingViewModelListItem>(StartingViewModelDbKey);
                    if (startingVm != null)
                    {
                        if ((startingVm.StartingViewModel == SelectableStartingViewModel.CheckInCheckOutViewModel && !featureFlags.HasCiboNrw)
                            || (startingVm.StartingViewModel == SelectableStartingViewModel.RelationalTicketShopViewModel && featureFlags.HasCiboNrw))
                        {
                            var newDbValue = new StartingViewModelListItem
                            {
                                StartingViewModel = featureFlags.HasCiboNrw ? SelectableStartingViewModel.CheckInCheckOutViewModel : SelectableStartingViewModel.RelationalTicketShopViewModel,
                                ViewModelName = featureFlags.HasCiboNrw ? CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_SELECTABLE_STARTING_TITLE) : CoreApp.Resolve<IAppContext>().GetResString(Text.TICKETSHOP_TITLE)
                            };

                            // The replacement is returned only if it was saved, so the result
                            // matches what is stored; if the write fails, the old entry is
                            // returned.
                            if (await db.SetValueAsync(StartingViewModelDbKey, newDbValue))
                            {
                                startingVm = newDbValue;
                            }
                        }
                    }
                }
            }

            return startingVm;
        }

        /// <summary>
        /// Opens a dialog that lists the current ListSelections. Its callback applies and saves the
        /// pick, then dismisses the dialog.
        /// </summary>
        private async Task SelectItemTask()
        {
            var listSelectionDialogVm = CoreApp.Resolve<IListSelectionDialogViewModel>();
            // The cast needs ListSelections to still be the List<object> that SetListSelections
            // assigned; OfType keeps only the list items.
            listSelectionDialogVm.Items = new InMemoryDataSource<StartingViewModelListItem>(((List<object>)ListSelections).OfType<StartingViewModelListItem>().ToList());
            listSelectionDialogVm.TestAutomationId = UITestAutomationDordalio.SelectStartingViewModelView.View;
            listSelectionDialogVm.Title = CoreApp.Resolve<IAppContext>().GetResString(Text.SETTINGS_STARTING_VIEW_MODEL_NAME);
            listSelectionDialogVm.SelectItemCommand = new AsyncCommand(async (s, param) =>
            {
                // Only the first parameter is checked. If it is missing or of another type, the
                // update is skipped but the dialog is still dismissed.
                if (param.FirstOrDefault() is StartingViewModelListItem startingViewModelItem)
                {
                    // SelectedItem and Title change before the database write, so the shown value
                    // does not wait for the save.
                    SelectedItem = startingViewModelItem;
                    Title = startingViewModelItem.ViewModelName;
                    await _database.SetValueAsync(StartingViewModelDbKey, startingViewModelItem);
                }

                await CoreApp.Resolve<IAppContext>().Presenter.DismissDialogAsync(listSelectionDialogVm);
            });

            await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(listSelectionDialogVm);
        }

        /// <summary>
        /// Sets names on all six entries but offers only some of them. Enquiry, wallet and
        /// MyDordalio are always offered, station monitor only when HasStationMonitor is set, and
        /// exactly one of check-in/check-out or ticket shop. Example: with both flags set, the list
        /// is enquiry, station, wallet, check-in/check-out, MyDordalio.
        /// </summary>
        private void SetListSelections()
        {
            _enquiryItem.StartingViewModel = SelectableStartingViewModel.EnquiryViewModel;
            _enquiryItem.ViewModelName = CoreApp.Resolve<IAppContext>().GetResString(Text.FLOATING_ENQUIRY_TITLE);

            _stationItem.StartingViewModel = SelectableStartingViewModel.StationMonitorViewModel;
            _stationItem.ViewModelName = CoreApp.Resolve<IAppContext>().GetResString(Text.STATION_MONITOR_TITLE);

            _walletItem.StartingViewModel = SelectableStartingViewModel.WalletViewModel;
            _walletItem.ViewModelName = CoreApp.Resolve<IAppContext>().GetResString(Text.WALLET_TITLE);

            _shopItem.StartingViewModel = SelectableStartingViewModel.RelationalTicketShopViewModel;
            _shopItem.ViewModelName = CoreApp.Resolve<IAppContext>().GetResString(Text.TICKETSHOP_TITLE);

            _myDordalioItem.StartingViewModel = SelectableStartingViewModel.MyDordalioViewModel;
            _myDordalioItem.ViewModelName = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.MYWTA_TITLE);

            _ciboItem.StartingViewModel = SelectableStartingViewModel.CheckInCheckOutViewModel;
            _ciboItem.ViewModelName = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_SELECTABLE_STARTING_TITLE);

            var listItems = new List<object>
            {
                _enquiryItem,
            };
            if (_featureFlags.HasStationMonitor)
            {
                listItems.Add(_stationItem);
            }

            listItems.Add(_walletItem);

            // A flags object that is not DordalioFeatureFlags counts as HasCiboNrw false here, so
            // the ticket shop entry is offered.
            if (_featureFlags is DordalioFeatureFlags flags && flags.HasCiboNrw)
            {
                listItems.Add(_ciboItem);
            }
            else
            {
                listItems.Add(_shopItem);
            }

            listItems.Add(_myDordalioItem);

            ListSelections = listItems;
        }
    }
}
