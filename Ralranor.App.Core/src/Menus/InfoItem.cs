/*
 * Models an info menu entry with closable text and its font, subtitle visibility, and separate
 * title and subtitle fonts named for an opened state.
 */
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    public class InfoItem : MenuItem
    {
        protected InfoItem()
        {
            // The subtitle starts out as Gone.
            SubTitleIsVisible = VisibilityState.Gone;
            // ChangeState is virtual and get-only, so this no-op command taking the command and a
            // parameter array can be replaced only by overriding the getter.
            ChangeState = new ActionCommand((ICommand s, object[] parameter) => { });
        }

        public virtual ICommand ChangeState { get; }

        public string ClosableText
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public IFont ClosableTextFont
        {
            get { return Get<IFont>(); }
            set { Set(value); }
        }

        public VisibilityState SubTitleIsVisible
        {
            get { return Get<VisibilityState>(); }
            set { Set(value); }
        }

        public IFont SubTitleFontOpened
        {
            get { return Get<IFont>(); }
            set { Set(value); }
        }

        public IFont TitleFontOpened
        {
            get { return Get<IFont>(); }
            set { Set(value); }
        }

        /// <summary>
        /// An auto-property, kept outside the Get/Set store.
        /// </summary>
        public bool LinksClickable { get; set; }
    }
}
