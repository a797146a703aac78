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
        HeaderAndDetail
    }
}
