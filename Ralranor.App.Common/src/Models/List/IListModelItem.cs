namespace Ralranor.App.Common.Models.List
{
    /// <summary>
    /// Marks a menu item that is shown as an item of a list (see IListModelItemProvider).
    /// </summary>
    public interface IListModelItem
    {
    }
}
