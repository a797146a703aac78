using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Constructor is protected, so TextItem is only created through a derived type.
    /// </summary>
    public class TextItem : MenuItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextItem"/> class.
        /// </summary>
        protected TextItem()
        {
            // IsEditable and ClickCommand go through Get/Set, while Font is a plain auto-property,
            // so only the former use the MenuItem value store.
            IsEditable = false;
            // Null means the app default font.
            Font = null;
            // ClickCommand defaults to a no-op command, so it is never null after construction and
            // callers can run it without a null check.
            ClickCommand = new ActionCommand(() => { });
        }

        /// <summary>
        /// Gets or sets the text alignment mode.
        /// </summary>
        public TextAlignment Alignment
        {
            get { return Get<TextAlignment>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets the text string.
        /// </summary>
        public string Text
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets the font name.
        /// If null the app default font will be used.
        /// </summary>
        public string Font { get; set; }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        public float TextSize
        {
            get { return Get<float>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets if the text can be edited.
        /// </summary>
        public bool IsEditable
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets the click command.
        /// </summary>
        public ICommand ClickCommand
        {
            get { return Get<ICommand>(); }
            set { Set(value); }
        }
    }
}
