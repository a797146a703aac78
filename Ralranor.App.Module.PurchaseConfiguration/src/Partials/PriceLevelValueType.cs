namespace Ralranor.App.Module.PurchaseConfiguration
{
    public partial class PriceLevelValueType
    {
        public ParamsToDisplayType ParamsToDisplay { get; set; }
    }
}
