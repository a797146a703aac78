/*
 * A button menu entry that also carries license text, kept in the inherited Get/Set store like the
 * other item properties.
 */
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    public class LicenseItem : ButtonItem
    {
        protected LicenseItem()
        {
        }

        public string LicenseText
        {
            get { return Get<string>(); }
            set { Set(value); }
        }
    }
}
