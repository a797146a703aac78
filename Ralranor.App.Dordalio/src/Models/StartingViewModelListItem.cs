/*
 * One entry of the start-screen choice list: the enum choice, its display name and colour, and a
 * UI test id built on every read from the enum member's name.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.UITest.Shared;
using System;

namespace Ralranor.App.Dordalio.Models
{
    public class StartingViewModelListItem
    { 
        public SelectableStartingViewModel StartingViewModel { get; set; }
        public string ViewModelName { get; set; }
        public string TestAutomationId => new UITestAutomation.Id(Enum.GetName(typeof(SelectableStartingViewModel), StartingViewModel));
        public IColor NameColor { get; set; } = DordalioColor.SettingsStartingName;
    }
}
