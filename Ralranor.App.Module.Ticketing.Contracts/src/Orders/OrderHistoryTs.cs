/*
 * Describes order history as a tree. Each order holds its sale entries, each sale holds its
 * entitlement entries, and each entitlement carries one flat record of ticket layout values. Every
 * collection is an IEnumerable property that nothing here initialises. A consumer must therefore
 * handle null as well as empty sequences at each level.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public class OrderHistoryTs
    {
        public long OrderNumber { get; set; }
        public DateTime TimeOfSale { get; set; }
        public IEnumerable<SaleHistoryEntryTs> SaleHistory { get; set; }
    }

    public class SaleHistoryEntryTs
    {
        public string ProductName { get; set; }
        public string ProductId { get; set; }
        public string SaleId { get; set; }
        /// <summary>
        /// This Price is a decimal, whereas CommonLayoutDataTs.Price is an int. The two are
        /// independent fields, and nothing in these classes converts one into the other.
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// Typed as a nullable DateTime rather than a string; a sale without a known tariff version
        /// leaves it null.
        /// </summary>
        public DateTime? TariffVersion { get; set; }
        public IEnumerable<EntitlementHistoryEntryTs> EntitlementHistory { get; set; }

        public bool IsRefunded { get; set; }
        /// <summary>
        /// This count is stored on its own and is not derived from EntitlementHistory, so the two
        /// can disagree.
        /// </summary>
        public int EntitlementQuantity { get; set; }
    }

    public class EntitlementHistoryEntryTs
    {
        public string TicketId { get; set; }
        /// <summary>
        /// One layout record per entitlement. The TicketId above and CommonLayoutDataTs.TicketId
        /// are separate strings that nothing ties together.
        /// </summary>
        public CommonLayoutDataTs LayoutData { get; set; }
    }

    /// <summary>
    /// Dates here are nullable, but the int fields Price, Vat and TicketLayoutType default to 0
    /// when missing. A 0 in them therefore cannot be told apart from an absent value.
    /// </summary>
    public class CommonLayoutDataTs
    {
        public string TicketId { get; set; } // TicketNr, DeviceUuid bei OnlineTickets
        public int Price { get; set; } // Gültigkeitsangaben
        public string CurrencyCode { get; set; } // Währungscode
        public DateTime? ValidFrom { get; set; } // Gültig von
        public DateTime? ValidTo { get; set; } // Gültig bis
        public DateTime? CreatedOn { get; set; }

        // Order info
        public DateTime? PurchaseDate { get; set; } // Kauf    

        // TSAP info
        public string PriceLevelTag { get; set; } // Preisstufe
        public string FirstStopName { get; set; } // Abschnittsnr

        // Produktinfos
        public string TariffZoneName { get; set; } // Erstwertzone
        public string TariffClassName { get; set; } // Name der Preisstufe
        public string TariffClassTag { get; set; } // Tarifstufen-Kurzbezeichnung
        public string TariffLevelTag { get; set; } // Tarifstufe
        public string TravellerName { get; set; } // Inhabername (Plz)
        public string DruckPreisstufe { get; set; } // Preisstufe gedruckt
        public DateTime? Geburtsdatum { get; set; } // Geburtsdatum
        public string IdentificationValue { get; set; } // IdentifikationsKennzma
        public string TariffProductName { get; set; } // Produktname
        public int Vat { get; set; } // USt
        public string TicketTyp1 { get; set; } // Fahrttyp1
        public string TravelOrigin { get; set; } // Produktspezifischer varText_1
        public string TravelDestination { get; set; } // varText_2
        public string ViaText { get; set; } // varText_3
        public string Eav { get; set; } // Preisstufe => EAV
        public string PriceLevel { get; set; } // Preisstufe === varText_1
        public int TicketLayoutType { get; set; } // TicketLayoutType
        public string Sex { get; set; } // Sex
        public string FamilyName { get; set; } // Familienname
        public string GivenName { get; set; } // Vorname2
        public string ProductLegalDesc { get; set; } // Produktdeskription/Gültigkeitsbereich, ConcessionText => Produktbeschreibung
        public string CompanyName { get; set; } // Firmennanme/Herstellername
        public string ProductDescription { get; set; } // Produktbeschreibung/Wiederverwertung
        public string ConnectionFrom { get; set; } // WPerson2GewaehtType u. Ausgweis/Von-Bis
        public string ConnectionTo { get; set; }

        // Traveller information
        public string Traveller1GivenName { get; set; }
        public string Traveller1FamilyName { get; set; }
        public string Traveller2GivenName { get; set; }
        public string Traveller2FamilyName { get; set; }
        public string Traveller3GivenName { get; set; }
        public string Traveller3FamilyName { get; set; }
        public string Traveller4GivenName { get; set; }
        public string Traveller4FamilyName { get; set; }
        public string Traveller5GivenName { get; set; }
        /// <summary>
        /// Traveller5 is the last slot, so the record holds at most five travellers' given and
        /// family names; unused slots stay null.
        /// </summary>
        public string Traveller5FamilyName { get; set; }

        public string RefundCondition { get; set; } // Refund condition
    }
}
