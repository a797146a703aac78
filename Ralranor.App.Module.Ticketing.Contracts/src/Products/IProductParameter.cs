/*
 * One product parameter: its type, plus settable resource ids for title and description.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    public interface IProductParameter
    {
        ProductParameterType Type { get; }

        string TitleResourceId { get; set; }        

        string DescriptionResourceId { get; set; }
    }
}
