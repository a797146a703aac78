namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// Reference to a resource (text, image, station list) of the purchase configuration.
    /// </summary>
    public partial class RessourceRefType
    {
    }

    /// <summary>
    /// One named entry of a <see cref="RessourceMapType"/>.
    /// </summary>
    public partial class RessourceMapTypeNamedRessource
    {
    }
}
