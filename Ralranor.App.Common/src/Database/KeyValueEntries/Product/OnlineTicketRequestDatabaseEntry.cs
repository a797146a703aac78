/*
 * Stores an online ticket request as a key-value database record and rebuilds it. The ticket
 * control and the traveller data are nested database entries, each converted by its own type. The
 * DoNotCreateTicketOnPurchase flag is copied directly.
 */
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public class OnlineTicketRequestDatabaseEntry : IKeyValueDatabaseEntry
    {
        public TicketControlDatabaseEntry TicketControl { get; set; }

        public TravellerDataDatabaseEntry TravellerData { get; set; }

        public bool DoNotCreateTicketOnPurchase { get; set; }

        /// <summary>
        /// Missing nested entries stay null in the rebuilt request, through ?., instead of
        /// throwing.
        /// </summary>
        public OnlineTicketRequest ToOnlineTicketRequest()
        {
            return new OnlineTicketRequest
            {
                DoNotCreateTicketOnPurchase = DoNotCreateTicketOnPurchase,
                TicketControl = TicketControl?.ToTicketControl(),
                TravellerData = TravellerData?.ToTravellerData(),
            };
        }

        public static OnlineTicketRequestDatabaseEntry FromOnlineTicketRequest(OnlineTicketRequest onlineTicketRequest)
        {
            // A null request gives a null entry. The nested From calls receive the request's own
            // members, which may be null.
            if (onlineTicketRequest == null)
            {
                return null;
            }

            return new OnlineTicketRequestDatabaseEntry
            {
                DoNotCreateTicketOnPurchase = onlineTicketRequest.DoNotCreateTicketOnPurchase,
                TicketControl = TicketControlDatabaseEntry.FromTicketControl(onlineTicketRequest.TicketControl),
                TravellerData = TravellerDataDatabaseEntry.FromTravellerData(onlineTicketRequest.TravellerData),
            };
        }
    }
}
