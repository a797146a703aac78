/*
 * Holds a trip-date product parameter whose selected date depends on two switches.
 * PurchaseInAdvanceAllowed hides any stored date, and choosing "now" clears it. Dates pass through
 * TrimDate with the current TimeValidityUnit, so that unit should be set before SelectedDate.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Utilities;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class TripDateParameter : IProductParameter
    {

        private bool _tripDateNowSelected = true;
        private DateTime? _selectedDate;
        public TimeValidityUnit TimeValidityUnit { get; set; }
        public bool PurchaseInAdvanceAllowed { get; set; }
        public IEnumerable<PurchaseInAdvanceRestrictions> PurchaseInAdvanceRestrictions { get; set; }
        public int PurchaseInAdvanceTimeWindow { get; set; }

        public DateTime? SelectedDate {
            // The stored value survives while PurchaseInAdvanceAllowed is false, so switching that
            // flag back to true makes the earlier date visible again.
            get { return PurchaseInAdvanceAllowed == false ? null : _selectedDate; }
            set { _selectedDate = value.TrimDate(TimeValidityUnit); }
        }



        public bool TripDateNowSelected
        {
            get { return _tripDateNowSelected; }
            set
            {
                _tripDateNowSelected = value;
                // Only true clears the date; setting false leaves any stored date untouched.
                if (value)
                    SelectedDate = null;
            }
        }

        public ProductParameterType Type => ProductParameterType.TripDateParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }
    }
}
