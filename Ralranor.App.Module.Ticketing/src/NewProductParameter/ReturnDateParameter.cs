/*
 * Holds a return-date product parameter with a time validity unit, an integer purchase-in-advance
 * window, an optional selected date and resource ids. Unlike TripDateParameter, the date is stored
 * exactly as given.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.NewProductParameter
{
    public class ReturnDateParameter : IProductParameter
    {
        public TimeValidityUnit TimeValidityUnit { get; set; }
        public int PurchaseInAdvanceTimeWindow { get; set; }
        public DateTime? SelectedDate { get; set; }
        public ProductParameterType Type => ProductParameterType.ReturnDateParameter;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }
    }
}
