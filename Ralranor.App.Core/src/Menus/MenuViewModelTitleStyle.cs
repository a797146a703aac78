namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Which title parts a menu shows.
    /// </summary>
    public enum MenuViewModelTitleStyle
    {
        None,
        HeaderOnly,
        DetailOnly,
        HeaderAndDetail,
        // Styles the shared screens (007) set.
        HEADER = HeaderOnly, CenterAll = 100, Large, NavigationCenter, Page,
        // Title style the brand's menu screens (005) use.
        SectionTitleNoBottomSpace,
    }
}
