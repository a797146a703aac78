/*
 * Route optimisation criterion; ApplyNoAlgorithm, value 0, is the default.
 */
namespace Ralranor.TravelEnquiry.Definitions
{
    public enum RouteTypeEnum
    {
        ApplyNoAlgorithm,
        Fastest,
        Shortest,
        LeastCosts,
        MinChanges,
    }
}
