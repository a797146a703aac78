/*
 * Request body holding optional ticket-control identification, optional traveller data and a flag
 * about creating the ticket on purchase. Both enum-valued properties are nullable, so a JSON body
 * that omits them leaves them null.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using System;
using Newtonsoft.Json;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public class OnlineTicketRequest
    {
        /// <summary>
        /// Type and value of identification codes,
        /// to assoziate a Sale with an aspecific user identification code
        /// </summary>
        public TicketControlModel TicketControl { get; set; }

        public TravellerDataModel TravellerData { get; set; }
        public bool DoNotCreateTicketOnPurchase { get; set; }
    }

    public class TicketControlModel
    {
        /// <summary>
        /// TolerantEnumConverter replaces Newtonsoft.Json's default enum handling for this property
        /// only; Gender below uses the same converter.
        /// </summary>
        [JsonConverter(typeof(TolerantEnumConverter))]
        public TicketControlTypes? Type { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Every traveller field is optional; the nullable BirthDate and Gender stay null when not
    /// supplied.
    /// </summary>
    public class TravellerDataModel
        {
            public string FamilyName { get; set; }
            public string GivenName { get; set; }
            public DateTime? BirthDate { get; set; }

            [JsonConverter(typeof(TolerantEnumConverter))]
            public Genders? Gender { get; set; }
        }
}
