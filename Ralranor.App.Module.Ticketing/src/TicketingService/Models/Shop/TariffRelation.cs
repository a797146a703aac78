/*
 * Route for a tariff: start and destination points, optional intermediate Vias in sequence, and a
 * TxIdent string.
 */
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class TariffRelation : ITariffRelation
	{
		public ITariffPoint Start { get; set; }
		public ITariffPoint Destination { get; set; }
		public IEnumerable<ITariffPoint> Vias { get; set; }
		public string TxIdent { get; set; }
	}
}
