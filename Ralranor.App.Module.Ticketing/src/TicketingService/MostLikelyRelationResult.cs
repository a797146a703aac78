/*
 * Holds a start station, a destination station and a user location as one immutable result; the
 * constructor stores its three arguments as given, with no null checks, and only getters expose
 * them.
 */
using System.Diagnostics.CodeAnalysis;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Stations;
namespace Ralranor.App.Module.Ticketing.TicketingService
{
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class MostLikelyRelationResult
    {
        public MostLikelyRelationResult(Station start, Station destination, ILocation location)
        {
            StartStation = start;
            DestinationStation = destination;
            UserLocation = location;
        }

        public Station StartStation { get; }

        public Station DestinationStation { get; }

        public ILocation UserLocation { get; }
    }
}
