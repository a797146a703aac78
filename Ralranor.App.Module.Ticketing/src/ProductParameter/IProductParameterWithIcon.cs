/*
 * Adds an icon and a separate empty-state icon to a parameter.
 */
namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public interface IProductParameterWithIcon
    {
        string EmptyIcon { get; set; }

        string Icon { get; set; }
    }
}
