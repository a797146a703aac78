/*
 * A text menu entry that adds a LinkingType setting, kept in the inherited Get/Set store.
 */
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    public class LinkingTextItem : TextItem
    {
        public LinkingTextItem()
        {
            // Defaults to All, and this constructor is public where the others here are protected.
            LinkingType = LinkingType.All;
        }    

        public LinkingType LinkingType
        {
            get { return Get<LinkingType>(); }
            set { Set(value); }
        }
    }
}
