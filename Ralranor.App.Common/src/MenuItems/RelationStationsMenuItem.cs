/*
 * Holds the state a view binds to when picking a journey's start and destination stations. This
 * includes the chosen stations and their display names, the hints and images, and the commands for
 * choosing, swapping and locating. Callers assign the stations and commands. Setting a station
 * raises a change notification for its text property, not for the station property itself.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Stations;

namespace Ralranor.App.Common.MenuItems
{
    public class RelationStationsMenuItem : MenuItem, IStyledMenuItem<RelationStationsColorsModel>
    {
        public SimpleTextInputColorsModel StartStationInputColors { get; set; } = SimpleTextInputColorsModel.ENQUIRY;

        public SimpleTextInputColorsModel DestinationStationInputColors { get; set; } = SimpleTextInputColorsModel.ENQUIRY;

        private Station _startStation;
        private Station _destinationStation;

        /// <summary>
        /// A null colors argument falls back to the shared default. The start, destination and swap
        /// commands begin as actions that do nothing, so a bound button has a command before a real
        /// one is assigned; LocateCommand stays null until set.
        /// </summary>
        public RelationStationsMenuItem(RelationStationsColorsModel colors = null)
        {
            Colors = colors ?? RelationStationsColorsModel.DEFAULT;
            StartStationCommand = new ActionCommand(() => { });
            DestinationStationCommand = new ActionCommand(() => { });
            SwapCommand = new ActionCommand(() => { });
        }

        public RelationStationsColorsModel Colors { get; set; }

        public Station StartStation
        {
            get => _startStation;
            // Only StartStationText is announced as changed, so views bound directly to
            // StartStation get no notification from this setter.
            set
            {
                _startStation = value;
                OnPropertyChanged(nameof(StartStationText));
            }
        }

        /// <summary>
        /// Stored through the base class's Get/Set, unlike the stations, which use backing fields.
        /// </summary>
        public string StartStationHint
        {
            get => Get<string>();
            set => Set(value);
        }

        /// <summary>
        /// Null while no start station is set.
        /// </summary>
        public string StartStationText => StartStation?.Name;

        public ICommand StartStationCommand { get; set; }

        public Station DestinationStation
        {
            get => _destinationStation;
            // Like StartStation, this notifies only DestinationStationText.
            set
            {
                _destinationStation = value;
                OnPropertyChanged(nameof(DestinationStationText));
            }
        }

        public string DestinationStationHint
        {
            get => Get<string>();
            set => Set(value);
        }

        /// <summary>
        /// Null while no destination station is set.
        /// </summary>
        public string DestinationStationText => DestinationStation?.Name;

        public ICommand DestinationStationCommand { get; set; }

        public IImage SwapImage { get; set; }

        public IImage LocateImage { get; set; }

        public ITextResource SwapImageHint => Text.ICON_SWAP_HINT;

        public ITextResource LocateImageHint => Text.ICON_LOCATE_USER_HINT;

        public VisibilityState SwapButtonVisibility { get => Get<VisibilityState>(); set => Set(value); }

        public ICommand SwapCommand { get; set; }

        public ICommand LocateCommand { get; set; }
    }
}
