#region Using -----------------------------------------------------------------

using System.ComponentModel;

#endregion

namespace Ralranor.App.Core.BaseClasses
{
    #region PropertyExplicitlyChangedEventArgs ------------------------------------
    /// <summary>
    /// A special implementation of PropertyChangedEventArgs to determine events of explicitly 
    /// changed properties but not the implicit ones from a UI event
    /// </summary>
    public class PropertyExplicitlyChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Only the type differs from PropertyChangedEventArgs, so handlers can test for it to tell
        /// explicit changes from those caused by the UI.
        /// </summary>
        public PropertyExplicitlyChangedEventArgs(string propertyName) : base(propertyName)
        {
        }
    }

    #endregion
}
