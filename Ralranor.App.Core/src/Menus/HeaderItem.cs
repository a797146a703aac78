/*
 * Holds a header row's display settings: optional nav image size, text alignment, size, underline
 * and bold flags, a navigation command and a font. Every member except Font goes through the
 * inherited Get/Set store.
 */
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    public class HeaderItem : MenuItem
    {

        protected HeaderItem()
        {
            // A do-nothing command, so NavCommand is not null until a caller assigns a real one.
            NavCommand = new ActionCommand(() => { });
        }

        public float? NavImageWidth
        {
            get { return Get<float?>(); }
            set { Set(value); }
        }

        public float? NavImageHeight
        {
            get { return Get<float?>(); }
            set { Set(value); }
        }

        public TextAlignment Alignment
        {
            get { return Get<TextAlignment>(); }
            set { Set(value); }
        }

        public float TextSize
        {
            get { return Get<float>(); }
            set { Set(value); }
        }

        public bool UnderlineTitle
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public bool IsBold
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public ICommand NavCommand
        {
            get { return Get<ICommand>(); }
            set { Set(value); }
        }

        /// <summary>
        /// A plain auto-property, so assigning it bypasses the Set call the other members use.
        /// </summary>
        public IFont Font { get; set; }
    }
}
