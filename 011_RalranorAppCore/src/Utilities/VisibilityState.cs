namespace Ralranor.App.Core.Utilities
{
    /// <summary>
    /// Gone differs from Invisible in the usual way: Gone also frees the element's layout space.
    /// </summary>
    public enum VisibilityState
    {
        Visible,
        Invisible,
        Gone,
        // Not shown but keeping its space, as the Android converter (012) names it.
        Hidden
    }
}
