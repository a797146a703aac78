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
        HINT,
        // Names the app (007, brands) reads from the product presentation.
        ANDROIDEXTERNALNAME, IOSEXTERNALNAME, EXTERNAL_APP_LINK, Explanation, GROUP_DESCRIPTION, GROUP_IMAGE, GROUP_INFO_URL, ICON_IMAGE, Icon, InactiveIcon, InformationText, NamedRessourceName0, ProductImageBig, ProductImageSmall, RELATIONALSEARCH, SHOP_IMAGE, StandardIcon, TicketInfo, image
    }
}
