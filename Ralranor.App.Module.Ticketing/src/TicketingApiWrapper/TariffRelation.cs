/*
 * A tariff route from Start to Destination through the Vias array, plus TxIdent.
 */
namespace TicketingApiWrapper
{
    public class TariffRelation
    {
        public TariffPoint Start { get; set; }
        public TariffPoint Destination { get; set; }
        public TariffPoint[] Vias { get; set; }
        public string TxIdent { get; set; }
    }
}
