namespace Ralranor.App.Core.Utilities.TextFormat
{
    /// <summary>
    /// Inline text formatting markers.
    /// </summary>
    public enum TextFormatType
    {
        Bold,
        LineBreak,
        Enumeration
    }
}
