/*
 * Validity rules for purchasing a product: permitted purchase time frames, a latest purchase date,
 * the unit validity is selected in, and the unit whose start validity must align to.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class ValidityDefinitionConstraint : IValidityDefinitionConstraint
	{
		/// <summary>
		/// Read-only collection, so consumers can enumerate the frames but cannot add to them
		/// through this property.
		/// </summary>
		public IReadOnlyCollection<ITimeFrame> PermittedPurchaseTimeFrame { get; set; }
		public DateTime MaxPurchaseDate { get; set; }
		public TimeValidityUnit SelectionUnit { get; set; }
		public TimeValidityUnit MustStartAtTheBeginningOf { get; set; }
	}
}
