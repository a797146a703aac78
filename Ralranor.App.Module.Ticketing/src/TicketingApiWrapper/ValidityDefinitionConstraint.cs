/*
 * Carries validity limits and has no logic: permitted purchase time frames, a latest purchase
 * date, a selection unit and a unit the start must begin at.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;
namespace TicketingApiWrapper
{
    public class ValidityDefinitionConstraint
    {
        public IReadOnlyCollection<ITimeFrame> PermittedPurchaseTimeFrame { get; set; }
        public DateTime MaxPurchaseDate { get; set; }
        public TimeValidityUnit SelectionUnit { get; set; }
        public TimeValidityUnit MustStartAtTheBeginningOf { get; set; }
    }
}
