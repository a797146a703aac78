namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    /// <summary>
    /// Unknown is 99, not 0, so a default value reads as Flat.
    /// </summary>
    public enum ProductType
    {
        Flat = 0,
        Relation = 1,
        Unknown = 99
    }
}
