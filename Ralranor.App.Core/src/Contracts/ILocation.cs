/*
 * Mutable point whose coordinates are in degrees, since LocationExtensions converts them with
 * Radians.
 */
namespace Ralranor.App.Core.Contracts
{
    public interface ILocation
    {
        double Latitude { get; set; }

        double Longitude { get; set; }
    }
}
