/*
 * Validity rules of a product: time frames a purchase is permitted in, the latest purchase date,
 * and the units for selection and start alignment.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    public interface IValidityDefinitionConstraint
    {
        IReadOnlyCollection<ITimeFrame> PermittedPurchaseTimeFrame { get; }
        DateTime MaxPurchaseDate { get; }
        TimeValidityUnit SelectionUnit { get; }
        TimeValidityUnit MustStartAtTheBeginningOf { get; }
    }
}
