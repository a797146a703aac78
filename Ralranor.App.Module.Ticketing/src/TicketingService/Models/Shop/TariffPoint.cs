/*
 * A tariff point such as a stop or zone entry: its id, Ifopt code, name, type, modes of transport
 * and location, plus the id and long and short descriptions of its zone.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class TariffPoint : ITariffPoint
	{
		public string Id { get; set; }
		public string Ifopt { get; set; }
		public string Name { get; set; }
		public TariffPointType Type { get; set; }
		/// <summary>
		/// ModesOfTransport may hold several values for one point.
		/// </summary>
		public IEnumerable<ModeOfTransport> ModesOfTransport { get; set; }
		public ILocation Location { get; set; }
		public string ZoneId { get; set; }
		public string ZoneDescription { get; set; }
		public string ZoneShortDescription { get; set; }
	}
}
