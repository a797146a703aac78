namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// Name of a named resource (text or image) of a presentation element.
    /// </summary>
    public enum NamedRessourceName
    {
        CAPTION,
        description,
        message,
        DETAIL,
        HINT
    }
}
