/*
 * A span between Begin and End; nothing here checks that End follows Begin.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Products;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class TimeFrame: ITimeFrame
	{
		public DateTime Begin { get; set; }
		public DateTime End { get; set; }
	}
}
