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
        Hidden,
        // Names the shared screens (007, 009, 038) use; aliases share the value of the member they name.
        Collapsed = Gone, Collabsed = Gone, GONE = Gone, GoneOut = Gone, NotVisible = Gone,
        INVISIBLE = Invisible, InVisible = Invisible, LetThereBeSpace = Invisible,
        VISIBLE = Visible, NotCollapsed = Visible
    }
}
