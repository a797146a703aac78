namespace Ralranor.App.Module.PurchaseConfiguration
{
    public partial class ProductPresentationGroup
    {
        public ParamsToDisplayType ParamsToDisplay { get; set; }
    }
}
