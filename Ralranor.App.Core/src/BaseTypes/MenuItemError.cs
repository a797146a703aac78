namespace Ralranor.App.Core.BaseTypes
{
    using Api.Core.Contracts;

    /// <summary>
    /// Menu item error container. 
    /// </summary>
    public class MenuItemError
    {
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public ITextResource Error { get; set; }

        /// <summary>
        /// Gets or sets the error arguments.
        /// </summary>
        /// <value>The error arguments.</value>
        public object[] ErrorArgs { get; set; }
    }
}
