using Ralranor.App.Module.PurchaseConfiguration;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    /// <summary>
    /// What every on-screen choice exposes; Position orders it on screen and IsEmpty tells whether
    /// a choice is still missing.
    /// </summary>
    public interface IProductParameter
    {
        string DefaultId { get; set; }
        string EmptyText { get; set; }
        bool IsEmpty { get; set; }
        int Position { get; set; }
        bool IsEnabled { get; set; }
        ParamOnScreenTypeType Type { get; set; }
        /// <summary>
        /// A parameter that only carries a product's default values and is never offered on screen.
        /// </summary>
        bool OnlyForProductDefaultParams => false;
    }
}
