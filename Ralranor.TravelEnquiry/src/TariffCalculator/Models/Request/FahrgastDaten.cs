using Ralranor.TravelEnquiry.TariffCalculator.Models.Common;

// ReSharper disable InconsistentNaming
namespace Ralranor.TravelEnquiry.TariffCalculator.Models.Request
{
    /// <summary>
    ///     optional part of a request; its entries travel in the extension list.
    /// </summary>
    public class FahrgastDaten : Extensible
    {
    }
}
