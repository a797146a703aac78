namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    /// <summary>
    /// None is 0 and is also the default value.
    /// </summary>
    public enum DataCollectionTypes
    {
        None = 0,
        WithAdditionalData = 1,
        OnlyQuantity = 2,
        Cardholder = 3,
        IDENTIFIER = 4,
        // Names the app (007) uses; aliases share the value of the member they name.
        Passenger = WithAdditionalData,
        Extended = WithAdditionalData,
        Simple = OnlyQuantity,
        NONE_DATA = None
    }
}
