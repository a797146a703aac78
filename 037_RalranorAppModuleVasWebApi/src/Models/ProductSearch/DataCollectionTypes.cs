namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    /// <summary>
    /// None is 0 and is also the default value.
    /// </summary>
    public enum DataCollectionTypes
    {
        None = 0,
        WithAdditionalData = 1,
        OnlyQuantity = 2
    }
}
