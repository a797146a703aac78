/*
 * Converts, in both directions, between the enums kept in key-value database entries and the enums
 * of the ticketing and web API models. Each To method turns a stored value into a model value, and
 * the matching From method turns it back. StationDatabaseEntry calls ToModeOfTransport on load and
 * FromModeOfTransport on save. Values the switches do not list fall back to a default member such
 * as NotProvided, Unknown, Identification or Undefined instead of throwing. The nullable overloads
 * pass null through unchanged. The two mode of transport methods combine flags, so a value holding
 * several modes keeps all of its listed bits.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;

namespace Ralranor.App.Common.Database.KeyValueEntries.Enums
{
    /// <summary>
    /// Database entry enum converters.
    /// </summary>
    public static class DatabaseEntryEnumConverters
    {
        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="gender">Gender.</param>
        public static Module.Ticketing.Contracts.Common.Gender ToGender(this DatabaseEntryGender gender)
        {
            // Maps the four stored members one to one. Any other value, such as a number cast into
            // the enum, falls back to NotProvided instead of throwing.
            switch (gender)
            {
            case DatabaseEntryGender.NotProvided:
                return Module.Ticketing.Contracts.Common.Gender.NotProvided;
            case DatabaseEntryGender.Female:
                return Module.Ticketing.Contracts.Common.Gender.Female;
            case DatabaseEntryGender.Male:
                return Module.Ticketing.Contracts.Common.Gender.Male;
            case DatabaseEntryGender.Divers:
                return Module.Ticketing.Contracts.Common.Gender.Divers;
            default:
                return Module.Ticketing.Contracts.Common.Gender.NotProvided;
            }
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="genders">Genders.</param>
        public static DatabaseEntryGender FromGender(Module.Ticketing.Contracts.Common.Gender genders)
        {
            // This mirrors ToGender but is not an extension method, so callers write
            // DatabaseEntryEnumConverters.FromGender(value).
            switch (genders)
            {
            case Module.Ticketing.Contracts.Common.Gender.NotProvided:
                return DatabaseEntryGender.NotProvided;
            case Module.Ticketing.Contracts.Common.Gender.Female:
                return DatabaseEntryGender.Female;
            case Module.Ticketing.Contracts.Common.Gender.Male:
                return DatabaseEntryGender.Male;
            case Module.Ticketing.Contracts.Common.Gender.Divers:
                return DatabaseEntryGender.Divers;
            default:
                return DatabaseEntryGender.NotProvided;
            }
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="gender">Gender.</param>
        public static Genders? ToGender(this DatabaseEntryGenders? gender)
        {
            // A missing stored gender stays null, so a caller can tell "no value" apart from an
            // explicit Unknown.
            if (gender == null)
            {
                return null;
            }

            // After the null check this branch is always taken; the switch returns for the three
            // known members.
            if (gender.HasValue)
            {
                switch (gender.Value)
                {
                case DatabaseEntryGenders.Unknown:
                    return Genders.Unknown;
                case DatabaseEntryGenders.Female:
                    return Genders.Female;
                case DatabaseEntryGenders.Male:
                    return Genders.Male;
                }
            }
            // Reached only for a stored value outside Unknown, Female and Male, which is read back
            // as Unknown.
            return Genders.Unknown;
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="genders">Genders.</param>
        public static DatabaseEntryGenders? FromGenders(Genders? genders)
        {
            // Null in gives null out, mirroring the nullable ToGender so a round trip keeps the
            // absence of a value.
            if (genders == null)
            {
                return null;
            }

            if (genders.HasValue)
            {
                // The same three members as the nullable ToGender. Any other value leaves the
                // switch and is stored as Unknown below.
                switch (genders.Value)
                {
                case Genders.Unknown:
                    return DatabaseEntryGenders.Unknown;
                case Genders.Female:
                    return DatabaseEntryGenders.Female;
                case Genders.Male:
                    return DatabaseEntryGenders.Male;
                }
            }
            return DatabaseEntryGenders.Unknown;
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="ticketControlType">Ticket control type.</param>
        public static TicketControlTypes? ToTicketControlTypes(this DatabaseEntryTicketControlTypes? ticketControlType)
        {
            // Null stays null. Any non-null input yields a non-null result, because every path
            // below returns a member.
            if (ticketControlType == null)
            {
                return null;
            }

            if (ticketControlType.HasValue)
            {
                // The default label shares the Identification case, so every value other than Name
                // becomes Identification, including a member added to the enum later.
                switch (ticketControlType.Value)
                {
                case DatabaseEntryTicketControlTypes.Name:
                    return TicketControlTypes.Name;
                default:
                case DatabaseEntryTicketControlTypes.Identification:
                    return TicketControlTypes.Identification;
                }
            }
            return TicketControlTypes.Identification;
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="ticketControlType">Ticket control type.</param>
        public static DatabaseEntryTicketControlTypes? FromTicketControlTypes(TicketControlTypes? ticketControlType)
        {
            if (ticketControlType == null)
            {
                return null;
            }

            if (ticketControlType.HasValue)
            {
                // Mirrors ToTicketControlTypes: Name maps to Name and everything else to
                // Identification.
                switch (ticketControlType.Value)
                {
                case TicketControlTypes.Name:
                    return DatabaseEntryTicketControlTypes.Name;
                default:
                case TicketControlTypes.Identification:
                    return DatabaseEntryTicketControlTypes.Identification;
                }
            }
            return DatabaseEntryTicketControlTypes.Identification;
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="currencies">Currencies.</param>
        public static Currencies ToCurrencies(this DatabaseEntryCurrencies currencies)
        {
            // The plain, adult, child and U21 stripe members and Eur map one to one. An unlisted
            // numeric value reads back as Unknown.
            switch (currencies)
            {
            case DatabaseEntryCurrencies.Unknown:
                return Currencies.Unknown;
            case DatabaseEntryCurrencies.Eur:
                return Currencies.Eur;
            case DatabaseEntryCurrencies.Stripes:
                return Currencies.Stripes;
            case DatabaseEntryCurrencies.Stripes_Adults:
                return Currencies.Stripes_Adults;
            case DatabaseEntryCurrencies.Stripes_Child:
                return Currencies.Stripes_Child;
            case DatabaseEntryCurrencies.Stripes_U21:
                return Currencies.Stripes_U21;
            default:
                return Currencies.Unknown;
            }
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="currencies">Currencies.</param>
        public static DatabaseEntryCurrencies FromCurrencies(this Currencies currencies)
        {
            // This is the exact inverse of ToCurrencies, so storing and then loading any of the
            // six listed members returns the same member.
            switch (currencies)
            {
            case Currencies.Unknown:
                return DatabaseEntryCurrencies.Unknown;
            case Currencies.Eur:
                return DatabaseEntryCurrencies.Eur;
            case Currencies.Stripes:
                return DatabaseEntryCurrencies.Stripes;
            case Currencies.Stripes_Adults:
                return DatabaseEntryCurrencies.Stripes_Adults;
            case Currencies.Stripes_Child:
                return DatabaseEntryCurrencies.Stripes_Child;
            case Currencies.Stripes_U21:
                return DatabaseEntryCurrencies.Stripes_U21;
            default:
                return DatabaseEntryCurrencies.Unknown;
            }
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="productType">Product type.</param>
        public static ProductType ToProductType(this DatabaseEntryProductType productType)
        {
            // There is no default label. Flat and Relation return inside the switch, and anything
            // else, including a stored Unknown, falls through to ProductType.Unknown.
            switch (productType)
            {
            case DatabaseEntryProductType.Flat:
                return ProductType.Flat;
            case DatabaseEntryProductType.Relation:
                return ProductType.Relation;
            }
            return ProductType.Unknown;
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="productType">Product type.</param>
        public static DatabaseEntryProductType FromProductType(this ProductType productType)
        {
            // Same shape as ToProductType: any value other than Flat and Relation is stored as
            // DatabaseEntryProductType.Unknown.
            switch (productType)
            {
            case ProductType.Flat:
                return DatabaseEntryProductType.Flat;
            case ProductType.Relation:
                return DatabaseEntryProductType.Relation;
            }
            return DatabaseEntryProductType.Unknown;
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="waypointTypes">Waypoint types.</param>
        public static TravelEnquiryFsvWaypointTypes ToFsvWaypointTypes(this DatabaseEntryFsvWaypointTypes waypointTypes)
        {
            // Maps the four waypoint kinds one to one. Any other value reads back as Undefined.
            switch (waypointTypes)
            {
            case DatabaseEntryFsvWaypointTypes.Undefined:
                return TravelEnquiryFsvWaypointTypes.Undefined;
            case DatabaseEntryFsvWaypointTypes.GeoCoordinate:
                return TravelEnquiryFsvWaypointTypes.GeoCoordinate;
            case DatabaseEntryFsvWaypointTypes.Station:
                return TravelEnquiryFsvWaypointTypes.Station;
            case DatabaseEntryFsvWaypointTypes.TariffZone:
                return TravelEnquiryFsvWaypointTypes.TariffZone;
            default:
                return TravelEnquiryFsvWaypointTypes.Undefined;
            }
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="waypointTypes">Waypoint types.</param>
        public static DatabaseEntryFsvWaypointTypes FromFsvWaypointTypes(this TravelEnquiryFsvWaypointTypes waypointTypes)
        {
            // This is the inverse of ToFsvWaypointTypes, with the same Undefined fallback for
            // unlisted values.
            switch (waypointTypes)
            {
            case TravelEnquiryFsvWaypointTypes.Undefined:
                return DatabaseEntryFsvWaypointTypes.Undefined;
            case TravelEnquiryFsvWaypointTypes.GeoCoordinate:
                return DatabaseEntryFsvWaypointTypes.GeoCoordinate;
            case TravelEnquiryFsvWaypointTypes.Station:
                return DatabaseEntryFsvWaypointTypes.Station;
            case TravelEnquiryFsvWaypointTypes.TariffZone:
                return DatabaseEntryFsvWaypointTypes.TariffZone;
            default:
                return DatabaseEntryFsvWaypointTypes.Undefined;
            }
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="modeOfTransport">Mode of transport.</param>
        public static ModeOfTransport ToModeOfTransport(this DatabaseEntryModeOfTransport modeOfTransport)
        {
            // Treats both enums as bit flags. The result starts at Unknown, and one model flag is
            // ORed in for each stored flag that is present, so a combined value survives. Example:
            // stored Bus | Tram becomes ModeOfTransport.Bus | ModeOfTransport.Tram. Stored bits
            // with no check below are dropped.
            var result = ModeOfTransport.Unknown;
            // HasFlag is true only when every bit of the named flag is set. Each check adds its
            // bit on its own, so the order of the checks does not change the result.
            if (modeOfTransport.HasFlag(DatabaseEntryModeOfTransport.Bus))
            {
                result |= ModeOfTransport.Bus;
            }
            if (modeOfTransport.HasFlag(DatabaseEntryModeOfTransport.Tram))
            {
                result |= ModeOfTransport.Tram;
            }
            if (modeOfTransport.HasFlag(DatabaseEntryModeOfTransport.Metro))
            {
                result |= ModeOfTransport.Metro;
            }
            if (modeOfTransport.HasFlag(DatabaseEntryModeOfTransport.CityTrain))
            {
                result |= ModeOfTransport.CityTrain;
            }
            if (modeOfTransport.HasFlag(DatabaseEntryModeOfTransport.RegionalTrain))
            {
                result |= ModeOfTransport.RegionalTrain;
            }
            if (modeOfTransport.HasFlag(DatabaseEntryModeOfTransport.RegionalExpress))
            {
                result |= ModeOfTransport.RegionalExpress;
            }
            if (modeOfTransport.HasFlag(DatabaseEntryModeOfTransport.InterRegional))
            {
                result |= ModeOfTransport.InterRegional;
            }
            if (modeOfTransport.HasFlag(DatabaseEntryModeOfTransport.Ice))
            {
                result |= ModeOfTransport.Ice;
            }
            if (modeOfTransport.HasFlag(DatabaseEntryModeOfTransport.Ferry))
            {
                result |= ModeOfTransport.Ferry;
            }
            return result;
        }

        /// <summary>
        /// Convertes the enum to the specific one.
        /// </summary>
        /// <returns>The enum to the specific one.</returns>
        /// <param name="modeOfTransport">Mode of transport.</param>
        public static DatabaseEntryModeOfTransport FromModeOfTransport(ModeOfTransport modeOfTransport)
        {
            // Reverse of ToModeOfTransport. The checks run from Ferry down to Bus, but each one
            // only ORs in its own bit. Example: ModeOfTransport.Ice | ModeOfTransport.Ferry is
            // stored as DatabaseEntryModeOfTransport.Ice | Ferry, and ToModeOfTransport turns that
            // back into the same pair.
            var result = DatabaseEntryModeOfTransport.Unknown;

            if (modeOfTransport.HasFlag(ModeOfTransport.Ferry))
            {
                result |= DatabaseEntryModeOfTransport.Ferry;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.Ice))
            {
                result |= DatabaseEntryModeOfTransport.Ice;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.InterRegional))
            {
                result |= DatabaseEntryModeOfTransport.InterRegional;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.RegionalExpress))
            {
                result |= DatabaseEntryModeOfTransport.RegionalExpress;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.RegionalTrain))
            {
                result |= DatabaseEntryModeOfTransport.RegionalTrain;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.CityTrain))
            {
                result |= DatabaseEntryModeOfTransport.CityTrain;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.Metro))
            {
                result |= DatabaseEntryModeOfTransport.Metro;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.Tram))
            {
                result |= DatabaseEntryModeOfTransport.Tram;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.Bus))
            {
                result |= DatabaseEntryModeOfTransport.Bus;
            }
            return result;
        }
    }
}
