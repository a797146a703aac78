using System;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Base of menu item. Base class for most infos the menu shows.
    /// </summary>
    public abstract class MenuItem : MonitoredObject
    {
        /// <summary>
        /// Every entry gets its own identifier and starts enabled.
        /// </summary>
        protected MenuItem()
        {
            // A new GUID per instance, and it is get-only, so two entries with the same title
            // still have different identifiers, and an entry's identifier never changes.
            Identifier = Guid.NewGuid().ToString();
            IsEnabled = true;
        }
        /// <summary>
        /// For testing purposes.
        /// </summary>
        public string TestAutomationId
        {
            // Plain auto-property, so it is null until set.
            get; set;
        }

        /// <summary>
        /// Virtual so subclasses can tie enabling to their own state.
        /// </summary>
        public virtual bool IsEnabled
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Defines whether this menu item should be displayed.
        /// </summary>
        public VisibilityState IsVisible
        {
            get { return Get<VisibilityState>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Defines whether a divider should be displayed after this menu item.
        /// </summary>
        public bool ShowDivider
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// A smaller text item that is positioned immediately below the <see cref="Title"/>
        /// </summary>
        public string SubTitle
        {
            get { return Get<string>(); }
            set { Set(value); }
        }
        /// <summary>
        /// The title of the menu item. This text is displayed right of any icon or image in the left-most position
        /// </summary>
        public string Title
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Font used by the SubTitle
        /// </summary>
        public IFont SubTitleFont
        {
            get { return Get<IFont>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Font used by the Title
        /// </summary>
        public IFont TitleFont
        {
            get { return Get<IFont>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Generates an Identifier internally used.
        /// </summary>
        public string Identifier { get; }
    }
}
