/*
 * Geographic point with a radius, as doubles, implementing ILocation.
 */
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class Location : ILocation
	{
		public double Longitude { get; set; }
		public double Latitude { get; set; }
		public double Radius { get; set; }
	}
}
