/*
 * Maps the ticketing contract models for addresses, payment methods, tariff points and relations,
 * sessions, authentication, online ticket requests and genders into the web API's models. Each
 * public method handles one kind of input and calls private helpers for nested values:
 * ConvertTicketingServiceSession builds a session from ConvertAddress, ConvertSessionToCustomer
 * and ConvertBackgroundSystemType, and ConvertOnlineTicketRequest is built from
 * ConvertTicketControl and ConvertTravellerData. No state is shared between calls, so the methods
 * can be called in any order. Only ConvertITariffPoint is asynchronous, because it also reads zone
 * data from an IStationCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Auth;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Address = Ralranor.App.Module.VasWebApi.Models.Account.Address;
using AddressType = Ralranor.App.Module.Ticketing.Contracts.User.AddressType;
using Gender = Ralranor.App.Module.VasWebApi.Models.Account.Gender;
using Genders = Ralranor.App.Module.VasWebApi.Models.Shop.Genders;
using IAddress = Ralranor.App.Module.Ticketing.Contracts.User.IAddress;
using ISession = Ralranor.App.Module.Ticketing.Contracts.Common.ISession;
using ModeOfTransport = Ralranor.App.Module.Ticketing.Contracts.Tariff.ModeOfTransport;
using Session = Ralranor.App.Module.VasWebApi.VasWebApiSession;
using TariffPoint = Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPoint;
using TariffPointType = Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPointTypes;

namespace Ralranor.App.Module.Ticketing.TicketingService.Utilities
{
    /// <summary>
    /// Stateless mapping helpers. Where an input may be missing, most methods return null for null,
    /// but the enum switches either throw or fall back to a default value, depending on the method.
    /// </summary>
    public static class TicketingServiceModelsToWebApiModelsConverter
    {
        /// <summary>
        /// The address is not null-checked. Email is taken from InvoiceEmail, and the birth date
        /// comes from the caller because IAddress has none.
        /// </summary>
        public static Address ConvertAddress(IAddress address, DateTime? birthDate = null)
        {
            // Type is converted inside the initializer. An address type other than Other, Billing
            // or Delivery makes ConvertAddressType throw ArgumentOutOfRangeException, so the call
            // fails and no address is returned. Id goes to Ident, and every other field apart from
            // Email is copied from the property of the same name.
            Address vaswebaddress = new Address
            {
                Ident = address.Id,
                BirthDate = birthDate,
                Type = ConvertAddressType(address.AddressType),
                City = address.City,
                Firstname = address.Firstname,
                Lastname = address.Lastname,
                HouseNumber = address.HouseNumber,
                Salutation = address.Salutation,
                Street = address.Street,
                Zip = address.Zip,
                Attn = address.Attn,
                HouseNumberAddition = address.HouseNumberAddition,
                CompanyName = address.CompanyName,
                IsCompanyAddress = address.IsCompanyAddress,
                Email = address.InvoiceEmail,
                Addition = address.Addition
            };
            return vaswebaddress;
        }
        /// <summary>
        /// Private helper used only by ConvertAddress. Each of the three accepted types maps to the
        /// AddressTypes value of the same name.
        /// </summary>
        private static AddressTypes ConvertAddressType(AddressType addressType)
        {
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (addressType)
            {
                case AddressType.Other:
                    return AddressTypes.Other;
                case AddressType.Billing:
                    return AddressTypes.Billing;
                case AddressType.Delivery:
                    return AddressTypes.Delivery;
                default:
                    // Only Other, Billing and Delivery are accepted; any other address type
                    // throws.
                    throw new ArgumentOutOfRangeException(nameof(addressType), addressType, null);
            }
        }
        /// <summary>
        /// Gives the TargetSystem that ConvertTicketingServiceSession sets on the web API session.
        /// An unlisted value throws here, so building that whole session fails instead of it being
        /// sent with a guessed target.
        /// </summary>
        public static TargetSystem ConvertBackgroundSystemType(Ticketing.Contracts.Status.BackgroundSystemType sessionBackgroundSystemType)
        {
            switch (sessionBackgroundSystemType)
            {
                case Ticketing.Contracts.Status.BackgroundSystemType.Classic:
                    // Classic maps to the backend's SeaSystem target; the other names match one to
                    // one.
                    return TargetSystem.SeaSystem;
                case Ticketing.Contracts.Status.BackgroundSystemType.Unknown:
                    return TargetSystem.Unknown;
                case Ticketing.Contracts.Status.BackgroundSystemType.Ralranor:
                    return TargetSystem.Ralranor;
                case Ticketing.Contracts.Status.BackgroundSystemType.Switzerland:
                    return TargetSystem.Switzerland;
                case Ticketing.Contracts.Status.BackgroundSystemType.Production:
                    return TargetSystem.Production;
                case Ticketing.Contracts.Status.BackgroundSystemType.Testing:
                    return TargetSystem.Testing;
                case Ticketing.Contracts.Status.BackgroundSystemType.Integration:
                    return TargetSystem.Integration;
                default:
                    throw new ArgumentOutOfRangeException(nameof(sessionBackgroundSystemType), sessionBackgroundSystemType, null);
            }
        }

        /// <summary>
        /// Null in gives null out; the pay method type is converted first, so an unmapped type
        /// throws before any object is built.
        /// </summary>
        public static IWebApiPayMethod ConvertPayMethod(IPayMethod payMethod)
        {
            // Returning early keeps the next line from reading Type on a null reference.
            if (payMethod == null)
                return null;
            var chargeCardType = ConvertPayMethodType(payMethod.Type);
            // Only these five fields are set. The pay method mode is not part of this object;
            // ConvertPayMethodMode converts it separately.
            var webApiPayMethod = new VasWebApiPayMethod()
            {
                Holder = payMethod.Holder,
                Ident = payMethod.Id,
                ChargeCardType = chargeCardType,
                CardValidUntil = payMethod.ValidTo,
                Info = payMethod.Info,
            };
            return webApiPayMethod;
        }

        /// <summary>
        /// Most values map name for name, with only the spelling adjusted: for example, Amex
        /// becomes AmEx and EpsOnline becomes eps_Online.
        /// </summary>
        public static ChargeCardTypeEnum ConvertPayMethodType(PayMethodType payMethodType)
        {
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (payMethodType)
            {
                case PayMethodType.Amex:
                    return ChargeCardTypeEnum.AmEx;
                case PayMethodType.Visa:
                    return ChargeCardTypeEnum.Visa;
                case PayMethodType.MasterCard:
                    return ChargeCardTypeEnum.MasterCard;
                case PayMethodType.Diners:
                    return ChargeCardTypeEnum.Diners;
                case PayMethodType.DebitCard:
                    return ChargeCardTypeEnum.DebitCard;
                case PayMethodType.PayPal:
                    return ChargeCardTypeEnum.PayPal;
                case PayMethodType.PayDirekt:
                    return ChargeCardTypeEnum.PayDirekt;
                case PayMethodType.VisaElectron:
                    return ChargeCardTypeEnum.VisaElectron;
                case PayMethodType.Boleto:
                    return ChargeCardTypeEnum.Boleto;
                case PayMethodType.EpsOnline:
                    return ChargeCardTypeEnum.eps_Online;
                // Czech is mapped to the backend's Poland value.
                case PayMethodType.Czech:
                    return ChargeCardTypeEnum.Poland;
                case PayMethodType.RechnungKauf:
                    return ChargeCardTypeEnum.RechnungKauf;
                case PayMethodType.Klarna:
                    return ChargeCardTypeEnum.Klarna;
                case PayMethodType.GooglePay:
                    return ChargeCardTypeEnum.GooglePay;
                case PayMethodType.ApplePay:
                    return ChargeCardTypeEnum.ApplePay;
                case PayMethodType.Prepaid:
                    return ChargeCardTypeEnum.Prepaid;
                case PayMethodType.Twint:
                    return ChargeCardTypeEnum.Twint;
                // @NOTE Unknown payment method
                case PayMethodType.EkpaVorkasse:
                case PayMethodType.Hintergrundabrechnung:
                case PayMethodType.EKSPAngemeldet:
                case PayMethodType.BahnCard:
                case PayMethodType.PayPalUnregistered:
                    return ChargeCardTypeEnum.Undefined;

                default:
                    // Any other pay method type throws, so a newly added source value has to be
                    // listed above.
                    throw new ArgumentOutOfRangeException(nameof(payMethodType), payMethodType, null);
            }
        }

        /// <summary>
        /// Every listed mode except None maps to the enum value of the same name. Unlike
        /// ConvertPayMethodType, this method never throws, so callers always get a usable mode.
        /// </summary>
        public static PayMethodModeEnum ConvertPayMethodMode(PayMethodMode mode)
        {
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (mode)
            {
                // @NOTE for apple payment/google and paydirekt we use UseSaved mode not CompletePayment
                case PayMethodMode.None:
                    // None is sent as CompletePayment, the same as the default branch.
                    return PayMethodModeEnum.CompletePayment;
                case PayMethodMode.CreateToken:
                    return PayMethodModeEnum.CreateToken;
                case PayMethodMode.ChargeToken:
                    return PayMethodModeEnum.ChargeToken;
                case PayMethodMode.CompletePayment:
                    return PayMethodModeEnum.CompletePayment;
                case PayMethodMode.BackgroundSettlement:
                    return PayMethodModeEnum.BackgroundSettlement;
                case PayMethodMode.CreateRecurringPayToken:
                    return PayMethodModeEnum.CreateRecurringPayToken;
                case PayMethodMode.ChargeRecurringPaymentAccount:
                    return PayMethodModeEnum.ChargeRecurringPaymentAccount;
                case PayMethodMode.SilentOrderMode:
                    return PayMethodModeEnum.SilentOrderMode;
                case PayMethodMode.CorporateSilentOrderMode:
                    return PayMethodModeEnum.CorporateSilentOrderMode;
                case PayMethodMode.CreateRecurringPayTokenNotForSPS:
                    return PayMethodModeEnum.CreateRecurringPayTokenNotForSPS;
                case PayMethodMode.CorporateSilentOrderModeNotForSPS:
                    return PayMethodModeEnum.CorporateSilentOrderModeNotForSPS;
                case PayMethodMode.CompleteAuthorizationRegistrationOnly:
                    return PayMethodModeEnum.CompleteAuthorizationRegistrationOnly;
                case PayMethodMode.WeroJsonExpress:
                    return PayMethodModeEnum.WeroJsonExpress;
                case PayMethodMode.UseSaved:
                    return PayMethodModeEnum.UseSaved;
                case PayMethodMode.GetSavedMethods:
                    return PayMethodModeEnum.GetSavedMethods;
                case PayMethodMode.Unknown:
                    return PayMethodModeEnum.Unknown;
                default:
                    // Unlisted modes fall back to CompletePayment instead of throwing.
                    return PayMethodModeEnum.CompletePayment;
            }
        }


        /// <summary>
        /// Null input is tolerated: the result is still typed TARIFFZONE, with every zone field
        /// null. The description falls back to Name when ZoneDescription is null.
        /// </summary>
        public static TariffPoint ConvertTariffZone(Ticketing.Contracts.Tariff.ITariffPoint zoneTariffPoint)
        {
            TariffPoint result = new TariffPoint();

            result.Tariffzone = new TariffPointElement()
            {
                Ident = zoneTariffPoint?.Id,
                Description = zoneTariffPoint?.ZoneDescription ?? zoneTariffPoint?.Name,
                ShortDescription = zoneTariffPoint?.ZoneShortDescription
            };
            result.Type = TariffPointType.TARIFFZONE;

            return result;
        }

        /// <summary>
        /// The station element and type come from the tariff point itself, while TariffPointIdent
        /// and the zone element come from the cached station with the same Id. Nothing is returned
        /// until the cache lookup completes.
        /// </summary>
        public static async Task<TariffPoint> ConvertITariffPoint(Ticketing.Contracts.Tariff.ITariffPoint itariff,IStationCache stationCache)
        {
            TariffPoint tariffpoint = new TariffPoint();
            if (itariff != null)
            {
                // XGeo takes Longitude and YGeo Latitude. A missing Location leaves both
                // coordinates null. MeansOfTransport throws if any mode in the list has no code in
                // ConvertMeansOfTransport.
                tariffpoint.Station = new TariffPointElement
                {
                    Ident = itariff.Id,
                    Description = itariff.Name.ReverseDescription(),
                    MeansOfTransport = ConvertMeansOfTransport(itariff.ModesOfTransport),
                    XGeo = itariff?.Location?.Longitude,
                    YGeo = itariff?.Location?.Latitude
                };
                // The type is converted independently of the element that was filled, so a Place
                // input still gets a Station element but the type TARIFFZONE.
                tariffpoint.Type = ConvertTariffPointType(itariff.Type);

                // The cache lookup uses the same Id as the station element; when it finds nothing,
                // TariffPointIdent is null and the zone element is still created, with every field
                // null.
                var station = await stationCache.GetStationById(itariff.Id);
                // This assignment comes after the await, so an exception from GetStationById
                // propagates to the caller and no partial tariff point is returned.
                tariffpoint.TariffPointIdent = station?.TariffPointIdent;
                tariffpoint.Tariffzone = new TariffPointElement
                {
                    Description = station?.ZoneDescription,
                    ShortDescription = station?.ZoneShortDescription,
                    Ident = station?.Zone,
                    Ifopt = station?.Ifopt
                };

                return tariffpoint;
            }

            // A null input yields null here, while ConvertTariffZone returns a populated object
            // for null input.
            return null;
        }

        /// <summary>
        /// tariffRelation itself is dereferenced without a null check. Start and destination go
        /// through the same three steps: a Station element only for the Station type, a Tariffzone
        /// element when ZoneId is non-empty, and then the converted Type.
        /// </summary>
        public static Relation ConvertTariffRelation(Ticketing.Contracts.Tariff.ITariffRelation tariffRelation)
        {
            var start = new TariffPoint();
            var destination = new TariffPoint();
            var via = new TariffPoint();

            if (tariffRelation.Start != null)
            {
                // Only points of type Station get a Station element. For example, a Place start
                // with ZoneId "Z1" gets only a Tariffzone element with Ident "Z1" and the type
                // TARIFFZONE.
                if (tariffRelation.Start.Type == Ticketing.Contracts.Tariff.TariffPointType.Station)
                {
                    start.Station = new TariffPointElement
                    {
                        Ident = tariffRelation.Start.Id,
                        Description = tariffRelation.Start.Name.ReverseDescription(),
                        ShortDescription = tariffRelation.Start.ZoneShortDescription,
                        MeansOfTransport = ConvertMeansOfTransport(tariffRelation.Start.ModesOfTransport),
                        XGeo = tariffRelation.Start.Location?.Longitude,
                        YGeo = tariffRelation.Start.Location?.Latitude
                    };
                }

                // The zone is filled for any point type with a non-empty ZoneId, so a station can
                // carry both Station and Tariffzone.
                if (!string.IsNullOrEmpty(tariffRelation.Start?.ZoneId))
                {
                    start.Tariffzone = new TariffPointElement
                    {
                        Ident = tariffRelation.Start.ZoneId,
                        Description = tariffRelation.Start.ZoneDescription,
                        ShortDescription = tariffRelation.Start.ZoneShortDescription
                    };
                }
                // Point types outside Station, Place and Point map to UNKNOWN rather than
                // throwing, unlike the other enum converters in this class.
                start.Type = ConvertTariffPointType(tariffRelation.Start.Type);
            }




            if (tariffRelation.Destination != null)
            {
                    // Mirrors the start branch field for field, including the station
                    // ShortDescription taken from ZoneShortDescription.
                    if (tariffRelation.Destination?.Type == Ticketing.Contracts.Tariff.TariffPointType.Station)
                    {
                        destination.Station = new TariffPointElement
                        {
                            Ident = tariffRelation.Destination.Id,
                            Description = tariffRelation.Destination.Name.ReverseDescription(),
                            ShortDescription = tariffRelation.Destination.ZoneShortDescription,
                            MeansOfTransport = ConvertMeansOfTransport(tariffRelation.Destination.ModesOfTransport),
                            XGeo = tariffRelation.Destination.Location?.Longitude,
                            YGeo = tariffRelation.Destination.Location?.Latitude
                        };
                }
                if (!string.IsNullOrEmpty(tariffRelation.Destination?.ZoneId))
                {
                    destination.Tariffzone = new TariffPointElement
                    {
                        Ident = tariffRelation.Destination.ZoneId,
                        Description = tariffRelation.Destination.ZoneDescription,
                        ShortDescription = tariffRelation.Destination.ZoneShortDescription
                    };
                }

                destination.Type = ConvertTariffPointType(tariffRelation.Destination.Type);
            }

            // Any() skips an empty sequence. FirstOrDefault can still return null when the first
            // element is null, and the next check handles that case.
            if (tariffRelation.Vias != null && tariffRelation.Vias.Any())
            {
                // Only the first via is sent; any further vias in the relation are dropped.
                var tariffPoint = tariffRelation.Vias.FirstOrDefault();
                // Unlike start and destination, the via never gets a Tariffzone element. Its
                // Station element is filled whatever its type, while Type still reflects the real
                // point type.
                if (tariffPoint != null)
                {
                    // ShortDescription takes the via's ZoneDescription here, whereas start and
                    // destination use ZoneShortDescription.
                    via.Station = new TariffPointElement
                    {
                        Ident = tariffPoint.Id,
                        Description = tariffPoint.Name.ReverseDescription(),
                        ShortDescription = tariffPoint.ZoneDescription,
                        MeansOfTransport = ConvertMeansOfTransport(tariffPoint.ModesOfTransport),
                        XGeo = tariffPoint.Location?.Longitude,
                        YGeo = tariffPoint.Location?.Latitude
                    };
                    via.Type = ConvertTariffPointType(tariffPoint.Type);
                }
            }

            // From, To and Via are always non-null; a missing start, destination or via becomes an
            // empty TariffPoint with no Station, Tariffzone or Type set, not null.
            Relation relation = new Relation
            {
                From = start,
                To = destination,
                Via = via
            };

            return relation;
        }

        /// <summary>
        /// A null session gives null. Otherwise the result combines the credentials, the converted
        /// user addresses, a customer built from the user and the converted target system. The
        /// LoginData token is session.Token, which is separate from the credentials' token.
        /// </summary>
        public static IVasWebApiSession ConvertTicketingServiceSession(ISession session)
        {
            if (session != null)
            {
                // The credentials object is always built, even without session credentials; then
                // all three values are null.
                var usercolud = new Credentials(session.Credentials?.Email, session.Credentials?.Password, session.Credentials?.Token);
                // When the user has no address list, an empty list is passed on rather than null.
                var addresses = new List<Address>();
                // The "?." on session is redundant after the check above; User itself is not
                // guarded, so a session without a user throws here or in ConvertSessionToCustomer.
                if (session?.User.Addresses != null)
                {
                    foreach (var userAddress in session.User.Addresses)
                    {
                        // Every address receives the user's birth date, since the address model
                        // carries it and the source address does not.
                        var address = ConvertAddress(userAddress, session.User.BirthDate);
                        addresses.Add(address);
                    }
                }
                // The customer's e-mail comes from the session credentials, not from any of the
                // addresses converted above.
                var customer = ConvertSessionToCustomer(session);
                var logindata = new LoginData
                {
                    Token = session.Token,
                    Addresses = addresses,
                    Customer = customer
                };
                // TargetSystem is converted last. An unmapped BackgroundSystemType throws here
                // after every other part has been built, so no session is returned.
                var vaswebapisession = new Session()
                                       {
                                           Credentials = usercolud,
                                           LoginData = logindata,
                                           TargetSystem = ConvertBackgroundSystemType(session.BackgroundSystemType)
                                       };

                return vaswebapisession;
            }

            return null;

        }
        /// <summary>
        /// Produces the MeansOfTransport string for the station elements of tariff points and
        /// relations. Each mode becomes a short code: for example, UrbanRailway becomes "U",
        /// IntercityTrain "S" and Ferry "Fähre".
        /// </summary>
        private static string ConvertMeansOfTransport(IEnumerable<ModeOfTransport> modesOfTransport)
        {
            if (modesOfTransport == null)
            {
                return "";
            }
            // string.Join enumerates the projection immediately, so an unmapped mode throws during
            // this call rather than later, when the result is read.
            var vasmodsoftransport = string.Join(";", modesOfTransport.Select(mode =>
            {
                switch (mode)
                {
                    case ModeOfTransport.Bus:
                        return "Bus";
                    case ModeOfTransport.TimeScale:
                        return "T";
                    case ModeOfTransport.UrbanRailway:
                        return "U";
                    case ModeOfTransport.IntercityTrain:
                        return "S";
                    case ModeOfTransport.GroupOneLongDistance:
                        return "RB";
                    case ModeOfTransport.GroupTwoLongDistance:
                        return "RE";
                    case ModeOfTransport.RegionalTransport:
                        return "Regio";
                    case ModeOfTransport.LongDistanceTraffic:
                        return "Fern";
                    case ModeOfTransport.Ferry:
                        return "Fähre";
                }

                // Reached for any mode without a case above, so one unmapped mode in the list
                // fails the whole conversion of that tariff point instead of being skipped.
                throw new ArgumentOutOfRangeException();
            }));

            // Joined with ";" in input order, e.g. [Bus, UrbanRailway] gives "Bus;U"; an empty
            // sequence gives "" just as a null one does.
            return vasmodsoftransport;
        }
        /// <summary>
        /// User is dereferenced without a check, so a session without a user throws here. A missing
        /// birth date becomes DateTime.MinValue rather than null, so the customer always carries a
        /// date.
        /// </summary>
        private static Customer ConvertSessionToCustomer(ISession session)
        {
            var customer = new Customer()
            {
                BirthDate = session.User.BirthDate ?? DateTime.MinValue,
                EMail = session.Credentials?.Email,
                Telephone = session.User.PhoneNumber,
                Firstname = session.User.FirstName,
                Lastname = session.User.LastName,
                Addition = session.User.Addition,
                CustomerNumber = session.User.CustomerNumber

            };
            return customer;
        }
        /// <summary>
        /// Only the Place name differs between the two enums: it maps to TARIFFZONE. Station and
        /// Point keep their names.
        /// </summary>
        private static TariffPointType ConvertTariffPointType(Ticketing.Contracts.Tariff.TariffPointType tariffPointType)
        {
            switch (tariffPointType)
            {
                case Ticketing.Contracts.Tariff.TariffPointType.Station:
                    return TariffPointType.STATION;
                case Ticketing.Contracts.Tariff.TariffPointType.Place:
                    return TariffPointType.TARIFFZONE;
                case Ticketing.Contracts.Tariff.TariffPointType.Point:
                    return TariffPointType.POINT;
                default:
                    return TariffPointType.UNKNOWN;
            }
        }

        /// <summary>
        /// The switch has no default branch, so any value it does not list falls through to the
        /// final return. Male and Female are the only inputs that give something other than FIRM.
        /// </summary>
        public static Genders? ConvertGenders(Contracts.Common.Gender? gender)
        {
            if (gender != null)
                switch (gender.GetValueOrDefault())
                {
                    case Contracts.Common.Gender.Male:
                        return Genders.MALE;
                    case Contracts.Common.Gender.Firm:
                        return Genders.FIRM;
                    case Contracts.Common.Gender.Female:
                        return Genders.FEMALE;
                    case Contracts.Common.Gender.Unknown:
                        return Genders.FIRM;
                }

            // Null, Unknown and any unlisted value all give FIRM, so this overload never returns
            // null despite its nullable return type.
            return Genders.FIRM;
        }

        /// <summary>
        /// Declared as an extension method on the contract authentication. A non-null input is
        /// copied field for field into a new Authentication, and a null input gives null.
        /// </summary>
        public static IAuthentication ConvertAuthentication(this Contracts.Common.IAuthentication auth)
        {
            if (auth == null)
            {
                return null;
            }

            return new Authentication()
                   {
                       Token = auth.Token,
                       ApiKey = auth.ApiKey,
                       AuthenticationHeaderValue = auth.AuthenticationHeaderValue
                   };
        }

        /// <summary>
        /// The nested ticket control and traveller data are converted by their own methods. Both of
        /// those pass null through, so a request with neither still converts.
        /// </summary>
        public static OnlineTicketRequest ConvertOnlineTicketRequest(Contracts.Orders.OnlineTicketRequest onlineTicketRequest)
        {
            if (onlineTicketRequest == null)
            {
                return null;
            }

            return new OnlineTicketRequest()
                   {
                       DoNotCreateTicketOnPurchase = onlineTicketRequest.DoNotCreateTicketOnPurchase,
                       TicketControl = ConvertTicketControl(onlineTicketRequest.TicketControl),
                       TravellerData = ConvertTravellerData(onlineTicketRequest.TravellerData)
                   };
        }

        /// <summary>
        /// The type goes through ConvertTicketControlTypes, so a null type stays null and an
        /// unrecognised one becomes OrderId. Value is copied unchanged.
        /// </summary>
        public static TicketControlModel ConvertTicketControl(Contracts.Orders.TicketControlModel ticketControlModel)
        {
            if (ticketControlModel == null)
            {
                return null;
            }

            return new TicketControlModel()
                   {
                       Type = ConvertTicketControlTypes(ticketControlModel.Type),
                       Value = ticketControlModel.Value
                   };
        }

        /// <summary>
        /// BirthDate, FamilyName and GivenName are copied as they are. Gender goes through the
        /// ConvertGenders overload that matches its declared type.
        /// </summary>
        public static TravellerDataModel ConvertTravellerData(Contracts.Orders.TravellerDataModel travellerDataModel)
        {
            if (travellerDataModel == null)
            {
                return null;
            }

            return new TravellerDataModel()
                   {
                       BirthDate = travellerDataModel.BirthDate,
                       FamilyName = travellerDataModel.FamilyName,
                       Gender = ConvertGenders(travellerDataModel.Gender),
                       GivenName = travellerDataModel.GivenName
                   };
        }

        /// <summary>
        /// Switching on the nullable directly is fine because null has already returned above.
        /// OrderId and BarCode each map to the value of the same name.
        /// </summary>
        public static TicketControlTypes? ConvertTicketControlTypes(Contracts.Orders.TicketControlTypes? ticketControlTypes)
        {
            if (ticketControlTypes == null)
            {
                return null;
            }

            switch (ticketControlTypes)
            {
                case Contracts.Orders.TicketControlTypes.OrderId:
                    return TicketControlTypes.OrderId;
                case Contracts.Orders.TicketControlTypes.BarCode:
                    return TicketControlTypes.BarCode;
            }

            // Any value other than OrderId or BarCode defaults to OrderId.
            return TicketControlTypes.OrderId;
        }

        /// <summary>
        /// Unlike the common-gender overload, null stays null here and there is no Unknown case;
        /// unlisted values give FIRM.
        /// </summary>
        public static Genders? ConvertGenders(Contracts.Orders.Genders? gender)
        {
            if (gender == null)
            {
                return null;
            }

            switch (gender.GetValueOrDefault())
            {
                case Contracts.Orders.Genders.Male:
                    return Genders.MALE;
                case Contracts.Orders.Genders.Firm:
                    return Genders.FIRM;
                case Contracts.Orders.Genders.Female:
                    return Genders.FEMALE;
            }

            return Genders.FIRM;
        }

        /// <summary>
        /// Targets the account model's Gender, whereas ConvertGenders targets the shop model's
        /// Genders. Here Unknown stays Unknown instead of becoming FIRM.
        /// </summary>
        public static Gender? ConvertGender(Contracts.Common.Gender? gender)
        {
            if (gender == null)
            {
                return null;
            }

            switch (gender.GetValueOrDefault())
            {
                case Contracts.Common.Gender.Male:
                    return Gender.Male;
                case Contracts.Common.Gender.Firm:
                    return Gender.Firm;
                case Contracts.Common.Gender.Female:
                    return Gender.Female;
                case Contracts.Common.Gender.Unknown:
                    return Gender.Unknown;
            }

            // Unlisted values map to Unknown; null stays null.
            return Gender.Unknown;
        }

        /// <summary>
        /// Null gives an empty string, whereas Unknown, Firm and unlisted values give "Unknown".
        /// </summary>
        public static string ConvertGenderToSalutation(Contracts.Common.Gender? gender)
        {
            if (gender == null)
            {
                return "";
            }

            switch (gender.GetValueOrDefault())
            {
                case Contracts.Common.Gender.Unknown:
                    return "Unknown";
                case Contracts.Common.Gender.Firm:
                    return "Unknown";
                // Only Male and Female produce a real salutation, "Sir" and "Madam" respectively.
                case Contracts.Common.Gender.Male:
                    return "Sir";
                case Contracts.Common.Gender.Female:
                    return "Madam";
            }

            return "Unknown";
        }
    }
}
