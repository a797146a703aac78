/*
 * Abstract base for list entries that carry an EnumStartingViewModel value and a display name,
 * typed as a key-value database entry. Subclasses must supply the name color, and the test
 * automation id is derived from the enum value.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using static Ralranor.App.UITest.Shared.UITestAutomation;

namespace Ralranor.App.Common.Models
{
    public abstract class BaseStartingViewModelListItem : IKeyValueDatabaseEntry
    {
        public EnumStartingViewModel StartingViewModel { get; set; }
        public string ViewModelName { get; set; }
        /// <summary>
        /// Built from the enum member's name and cast to string on each read; Enum.GetName returns
        /// null when StartingViewModel holds a value with no named member.
        /// </summary>
        public string TestAutomationId => (string)new Id(Enum.GetName(typeof(EnumStartingViewModel), StartingViewModel));
        public abstract IColor NameColor { get; set; }
    }
}
