/*
 * Converts models returned by the web service (addresses, customers, pay methods, registrations,
 * orders, order history, order images, priced products, sessions, stations, relations and password
 * rules) into the ticketing service's own models. The class keeps no fields besides a date format
 * constant, so every call works only on its arguments and on the services passed in. The two large
 * paths are ConvertOrder and ConvertPricedProducts. Each resolves a tariff version through the
 * product service and passes the same product id, price level, tariff id and version to many
 * product service lookups, to CreateValidityRules, and to CreateProductParameterSets and
 * CreateRequiredParameters, which turn the service's parameter definitions into typed product
 * parameters. Tariff points and relations are built through ConvertTariffPointType,
 * ConvertMeansOfTransport and ConvertModeOfTransportToList. Enum converters differ on unknown
 * input: some throw, while others fall back to a default member.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.GenericPayment;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Settings;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.NewProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.Models.Shop.TicketImage;
using Ralranor.App.Module.VasWebApi.WebApi;
using Address = Ralranor.App.Module.VasWebApi.Models.Account.Address;
using AddressTypes = Ralranor.App.Module.VasWebApi.Models.Account.AddressTypes;
using Common = Ralranor.App.Module.Ticketing.Contracts.Common;
using Credentials = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Credentials;
using Customer = Ralranor.App.Module.VasWebApi.Models.Account.Customer;
using Gender = Ralranor.App.Module.VasWebApi.Models.Account.Gender;
using IAddress = Ralranor.App.Module.Ticketing.Contracts.User.IAddress;
using IAuthentication = Ralranor.App.Module.VasWebApi.WebApi.IAuthentication;
using ITariffPoint = Ralranor.App.Module.Ticketing.Contracts.Tariff.ITariffPoint;
using OnlineTicketDomainModel = Ralranor.App.Module.VasWebApi.Models.ProductSearch.OnlineTicketDomainModel;
using Order = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;
using Price = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Price;
using PricedProduct = Ralranor.App.Module.VasWebApi.Models.ProductSearch.PricedProduct;
using Relation = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Relation;
using Sale = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Sale;
using Session = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Session;
using ShopProduct = Ralranor.App.Module.Ticketing.TicketingService.Models.Shop.Product;
using Station = Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo.TravelEnquiryWaypoint;
using TariffPointElement = Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPointElement;
using TariffPointTypes = Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPointTypes;
using TariffPoint = Ralranor.App.Module.Ticketing.TicketingService.Models.Shop.TariffPoint;
using WebApiTariffPoint = Ralranor.App.Module.VasWebApi.Models.ProductSearch.TariffPoint;
using TariffPointIdentification = Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo.TravelEnquiryTariffPointIdentification;


namespace Ralranor.App.Module.Ticketing.TicketingService.Utilities
{
    /// <summary>
    /// Static helpers that turn web service models into ticketing models. Several methods return
    /// lazy sequences, so their errors surface when the result is enumerated.
    /// </summary>
    public static class WebApiModelsToTicketingServiceModelsConverter
    {
        /// <summary>
        /// Day-first format used for TarifInfo. Code that reads TarifInfo back must use the same
        /// format.
        /// </summary>
        public const string TarifInfoDateFormat = "dd.MM.yyyy";

        #region Address

        /// <summary>
        /// Copies a shop address into the account address model field by field. Only AddressType is
        /// converted, through ConvertAddressType, so an address type without a case there makes the
        /// whole conversion throw. A null address throws NullReferenceException at the first
        /// property read, because nothing is checked before the initializer runs.
        /// </summary>
        public static Models.Account.Address ConvertPayMethodAddress(Ralranor.App.Module.VasWebApi.Models.Shop.IAddress address)
        {
            var result = new Models.Account.Address
            {
                Id = address.Id,
                AddressType = ConvertAddressType(address.AddressType),
                City = address.City,
                Firstname = address.Firstname,
                Lastname = address.Lastname,
                HouseNumber = address.HouseNumber,
                HouseNumberAddition = address.HouseNumberAddition,
                Salutation = address.Salutation,
                Street = address.Street,
                Zip = address.Zip,
                Attn = address.Attn,
                CompanyName = address.CompanyName,
                IsCompanyAddress = address.IsCompanyAddress,
                InvoiceEmail = address.InvoiceEmail,
                Addition = address.Addition
            };
            return result;
        }

        /// <summary>
        /// Maps the shop address type. Any value without a case throws ArgumentOutOfRangeException.
        /// </summary>
        private static Ralranor.App.Module.Ticketing.Contracts.User.AddressType ConvertAddressType(Ralranor.App.Module.VasWebApi.Models.Shop.AddressType addressType)
        {
            switch (addressType)
            {
                // All, Invoice and VasOwner have the same names on both sides, so this mapping is
                // one to one. ConvertAddressTypes below is the converter whose names differ
                // between the two models.
                case Ralranor.App.Module.VasWebApi.Models.Shop.AddressType.All:
                    return Contracts.User.AddressType.All;
                case Ralranor.App.Module.VasWebApi.Models.Shop.AddressType.Invoice:
                    return Contracts.User.AddressType.Invoice;
                case Ralranor.App.Module.VasWebApi.Models.Shop.AddressType.VasOwner:
                    return Contracts.User.AddressType.VasOwner;
                default:
                    throw new ArgumentOutOfRangeException("addressType", addressType, null);
            }
        }

        /// <summary>
        /// Converts an account address from the web service. Unlike ConvertPayMethodAddress, the id
        /// comes from Ident, the type comes from Type through ConvertAddressTypes, and InvoiceEmail
        /// is filled from the address's Email. ConvertCustomerData and ConvertSession send every
        /// address they receive through here, so an address type this method rejects aborts those
        /// callers too.
        /// </summary>
        public static Models.Account.Address ConvertAddress(Address address)
        {
            var result = new Models.Account.Address
            {
                Id = address.Ident,
                AddressType = ConvertAddressTypes(address.Type),
                City = address.City,
                Firstname = address.Firstname,
                Lastname = address.Lastname,
                HouseNumber = address.HouseNumber,
                HouseNumberAddition = address.HouseNumberAddition,
                Salutation = address.Salutation,
                Street = address.Street,
                Zip = address.Zip,
                Attn = address.Attn,
                CompanyName = address.CompanyName,
                IsCompanyAddress = address.IsCompanyAddress,
                InvoiceEmail = address.Email,
                Addition = address.Addition
            };
            return result;
        }

        /// <summary>
        /// Payment maps to Invoice and Shipment maps to VasOwner. Any other value throws.
        /// </summary>
        private static Ralranor.App.Module.Ticketing.Contracts.User.AddressType ConvertAddressTypes(Ralranor.App.Module.VasWebApi.Models.Account.AddressTypes addressTypes)
        {
            // All maps to All here as well, so both address converters agree on that member.
            // Payment and Shipment are the two names that differ between the web service model and
            // the ticketing model.
            switch (addressTypes)
            {
                case AddressTypes.Payment: /* OK is 65 */
                    return Contracts.User.AddressType.Invoice;
                case AddressTypes.Shipment: /* OK is 66 */
                    return Contracts.User.AddressType.VasOwner;
                case AddressTypes.All: /*ok is 999 */
                    return Contracts.User.AddressType.All;
                default:
                    throw new ArgumentOutOfRangeException("addressTypes", addressTypes, null);
            }
        }
        #endregion

        #region Payment

        /// <summary>
        /// Converts the charge card enum type.
        /// </summary>
        /// <param name="chargeCardTypeEnum">The charge card enum type.</param>
        /// <exception cref="System.ArgumentException">WebApiModelsToTicketingServiceModelsConverter error converting ChargeCardTypeEnum: '{0}' to PayMethodType.</exception>
        public static PayMethodType ConvertChargeCardEnumType(ChargeCardTypeEnum? chargeCardTypeEnum)
        {
            // A null card type throws the same ArgumentException as an unknown one, so a caller
            // cannot tell the two cases apart.
            if (chargeCardTypeEnum.HasValue)
            {
                // Each card type maps to exactly one pay method type, mostly by a similar name,
                // although some spellings differ; for example BANK_Direktueberweisung gives
                // Banktransfer. A card type added to ChargeCardTypeEnum needs its own case here,
                // or every pay method of that type fails conversion through the default branch.
                switch (chargeCardTypeEnum.Value)
                {
                    case ChargeCardTypeEnum.AtuxBonslip:
                        return PayMethodType.K1L1;

                    case ChargeCardTypeEnum.Sepa_Lastschrift_Payment:
                        return PayMethodType.Sepalastschrift;

                    case ChargeCardTypeEnum.CreditCard_VISA:
                        return PayMethodType.Visa;
                    case ChargeCardTypeEnum.CreditCard_MPASS_MasterCard:
                        return PayMethodType.MPassMasterCard;
                    case ChargeCardTypeEnum.CreditCard_MasterCard:
                        return PayMethodType.MasterCard;
                    case ChargeCardTypeEnum.CreditCard_MAESTRO:
                        return PayMethodType.Maestro;
                    case ChargeCardTypeEnum.CreditCard_DINERS:
                        return PayMethodType.Diners;
                    case ChargeCardTypeEnum.CreditCard_DISCOVER:
                        return PayMethodType.Discover;
                    case ChargeCardTypeEnum.CreditCard_AMERICAN_EXPRESS:
                        return PayMethodType.AmericanExpress;
                    case ChargeCardTypeEnum.CreditCard_Weekly_Invoicing:
                        return PayMethodType.WeeklyInvoice;
                    case ChargeCardTypeEnum.BANK_Direktueberweisung:
                        return PayMethodType.Banktransfer;
                    case ChargeCardTypeEnum.CreditCard_MyOne:
                        return PayMethodType.MyOne;
                    case ChargeCardTypeEnum.CreditCard_MyOne_gallerie_Kooperation:
                        return PayMethodType.MyOnegallerieKooperation;
                    case ChargeCardTypeEnum.CreditCard_MyOne_HFU_Recruitment:
                        return PayMethodType.MyOneHfuRecruitment;
                    case ChargeCardTypeEnum.CreditCard_Western_Union:
                        return PayMethodType.WesternUnion;
                    // Both of these web API types map to the same pay method type, so the
                    // difference between them is lost.
                    case ChargeCardTypeEnum.SofortOberweisung:
                    case ChargeCardTypeEnum.CreditCard_Internal_Voucher:
                        return PayMethodType.SofortUeberwesiung;
                    case ChargeCardTypeEnum.ChipperZahlung:
                        return PayMethodType.ChipperZahlung;
                    case ChargeCardTypeEnum.WillkommenBonus:
                        return PayMethodType.WillkommenBonus;
                    // No pay method (the product dialog's activation of a bought bundle ticket
                    // passes Unknown for it).
                    case ChargeCardTypeEnum.Unknown:
                        return PayMethodType.Unknown;
                    // The wallets a brand's pay methods strategy registers (Norravia's Google Pay).
                    case ChargeCardTypeEnum.GooglePay:
                        return PayMethodType.GooglePay;
                    case ChargeCardTypeEnum.ApplePay:
                        return PayMethodType.ApplePay;
                    // The prepaid credit a brand's pay methods strategy registers through LogPay.
                    case ChargeCardTypeEnum.Prepaid:
                        return PayMethodType.Prepaid;
                    default:
                        // The message embeds the value as text. An enum value without a named
                        // member is printed as its number, which tells a reader which raw value
                        // the web service sent.
                        throw new ArgumentException(string.Format("WebApiModelsToTicketingServiceModelsConverter error converting ChargeCardTypeEnum: '{0}' to PayMethodType.", chargeCardTypeEnum));
                }
            }

            // Reached only for a null card type, because every non-null value either returns or
            // throws inside the switch. string.Format prints null as empty text, so the message
            // shows '' between the quotes.
            throw new ArgumentException(string.Format("WebApiModelsToTicketingServiceModelsConverter error converting ChargeCardTypeEnum: '{0}' to PayMethodType.", chargeCardTypeEnum));
        }

        /// <summary>
        /// A null mode, or a mode without a case, gives K1L1_UNDEFINED instead of throwing.
        /// </summary>
        public static PayMethodMode ConvertPayMethodMode(PayMethodModeEnum? mode)
        {
            if (mode.HasValue)
            {
                // Each listed mode maps to the member of the same name. A mode added to
                // PayMethodModeEnum without a case here does not throw; it quietly becomes
                // K1L1_UNDEFINED below, so callers cannot see that the mode was unknown.
                switch (mode.Value)
                {
                    case PayMethodModeEnum.K1L1_UNDEFINED:
                        return PayMethodMode.K1L1_UNDEFINED;

                    case PayMethodModeEnum.BMP_PCKN_HANDY:
                        return PayMethodMode.BMP_PCKN_HANDY;
                    case PayMethodModeEnum.BMP_PCKN_HANDY2:
                        return PayMethodMode.BMP_PCKN_HANDY2;
                    case PayMethodModeEnum.BMP_PCKN_MEL_AT_LASTSCHRIFT:
                        return PayMethodMode.BMP_PCKN_MEL_AT_LASTSCHRIFT;
                    case PayMethodModeEnum.BMP_PCKN_MEL_AT_Z_LASTSCHRIFT:
                        return PayMethodMode.BMP_PCKN_MEL_AT_Z_LASTSCHRIFT;
                    case PayMethodModeEnum.BMP_PCKN_HANDY_LASTSCHRIFT:
                        return PayMethodMode.BMP_PCKN_HANDY_LASTSCHRIFT;
                    case PayMethodModeEnum.BMP_PCKN_HANDY2_LASTSCHRIFT:
                        return PayMethodMode.BMP_PCKN_HANDY2_LASTSCHRIFT;
                    case PayMethodModeEnum.SEPA_LASTSCHRIFT:
                        return PayMethodMode.SEPA_LASTSCHRIFT;
                    case PayMethodModeEnum.PAYPAL_EXPRESS_CHECKOUT:
                        return PayMethodMode.PAYPAL_EXPRESS_CHECKOUT;
                    case PayMethodModeEnum.ATUX_BEON:
                        return PayMethodMode.ATUX_BEON;
                    case PayMethodModeEnum.CREDIT_CARD:
                        return PayMethodMode.CREDIT_CARD;
                    case PayMethodModeEnum.WEEKLY_INVOICE:
                        return PayMethodMode.WEEKLY_INVOICE;
                    case PayMethodModeEnum.BANKTRANSFER:
                        return PayMethodMode.BANKTRANSFER;
                    case PayMethodModeEnum.ATUX_BONSLIP:
                        return PayMethodMode.ATUX_BONSLIP;
                    case PayMethodModeEnum.SOFORT_ÜBERWEISUNG:
                        return PayMethodMode.SOFORT_ÜBERWEISUNG;
                    case PayMethodModeEnum.UNDEFINED:
                        return PayMethodMode.UNDEFINED;
                    default:
                        break;
                }
            }

            // Both a null mode and a mode without a case end here. UNDEFINED has its own case
            // above, so a caller that gets K1L1_UNDEFINED cannot tell whether the web service sent
            // that value or nothing at all.
            return PayMethodMode.K1L1_UNDEFINED;
        }

        /// <summary>
        /// Copies the token, the API key and the header value into a new Authentication object; no
        /// field is checked or changed on the way.
        /// </summary>
        public static Contracts.Common.IAuthentication ConvertAuthentication(Ralranor.App.Module.VasWebApi.WebApi.IAuthentication auth)
        {
            // A null authentication converts to null instead of an empty object.
            if (auth == null)
            {
                return null;
            }
            else
            {
                return new Contracts.Common.Authentication
                {
                    Token = auth.Token,
                    ApiKey = auth.ApiKey,
                    AuthenticationHeaderValue = auth.AuthenticationHeaderValue,
                };
            }
        }
        #endregion

        #region User

        /// <summary>
        /// Converts the customer data.
        /// </summary>
        /// <param name="customer">The customer.</param>
        /// <returns></returns>
        public static IUser ConvertCustomerData(this Customer customer, IEnumerable<Address> vasAddresses = null)
        {
            // Addresses is an empty read-only list, not null, when no addresses are passed in.
            var addresses = new List<IAddress>();


            // Select is lazy, but AddRange enumerates it right away, so every address goes through
            // ConvertAddress during this call. An address with an unlisted type throws
            // ArgumentOutOfRangeException out of ConvertCustomerData, and no partial user is
            // returned.
            if (vasAddresses != null)
            {
                addresses.AddRange(vasAddresses.Select(vasAddress => ConvertAddress(vasAddress)));               
            }

            // Customer fields are copied one to one, except Telephone into PhoneNumber, EMail into
            // Email, and Gender through ConvertGender, which keeps a null gender as null. Compare
            // ConvertSession, which derives the gender from the salutation text instead.
            var result = new Models.Account.User
            {
                FirstName = customer.Firstname,
                LastName = customer.Lastname,
                BirthDate = customer.BirthDate,
                DataProtectionRulesAccepted = customer.DataProtectionRulesAccepted,
                GeneralTermsAndConditionsAccepted = customer.GeneralTermsAndConditionsAccepted,
                PhoneNumber = customer.Telephone,
                SocialPassNumber = customer.SocialPassNumber,
                ApprenticeCardNumber = customer.ApprenticeCardNumber,
                CustomerNumber = customer.CustomerNumber,
                Addition = customer.Addition,
                DataProtectionRulesAcceptanceDate = customer.DataProtectionRulesAcceptanceDate,
                GeneralTermsAndConditionsAcceptanceDate = customer.GeneralTermsAndConditionsAcceptanceDate,
                Email = customer.EMail,
                Gender = ConvertGender(customer.Gender),
                Addresses = new ReadOnlyCollection<IAddress>(addresses),
                MarketingByMailAcceptanceDate = customer.MarketingByMailAcceptanceDate,
                MarketingByMailAccepted = customer.MarketingByMailAccepted
            };

            return result;
        }

        /// <summary>
        /// Null stays null, and a value without a case gives Other.
        /// </summary>
        public static Contracts.Common.Gender? ConvertGender(Gender? gender)
        {
            // Null is answered before the switch, so the switch below only ever sees a real value.
            if (gender == null)
            {
                return null;
            }
            if (gender != null)
            {
                switch (gender)
                {
                    case Gender.Mr:
                        return Contracts.Common.Gender.Mr;
                    case Gender.Mrs:
                        return Contracts.Common.Gender.Mrs;
                    case Gender.Nonbinary:
                        return Contracts.Common.Gender.Nonbinary;
                    case Gender.Other:
                        return Contracts.Common.Gender.Other;                  
                }

            }
            return Contracts.Common.Gender.Other;
        }

        #endregion

        #region Order

        /// <summary>
        ///     Converts the online tickets.
        /// </summary>
        /// <param name="onlineTickets">The online tickets.</param>
        /// <returns></returns>
        public static IEnumerable<IEntitlement> ConvertOnlineTickets(IEnumerable<OnlineTicketDomainModel> onlineTickets)
        {
            // This is a lazy iterator, so each ticket is built only when the consumer reaches it.
            // A null onlineTickets throws on the first MoveNext rather than when the method is
            // called, and enumerating the result twice decodes every barcode twice.
            foreach (var t in onlineTickets)
            {
                // The barcode arrives as Base64 text and is stored as raw bytes. A malformed
                // string throws FormatException and a null one throws ArgumentNullException, both
                // during enumeration. TicketStatus is a plain numeric cast, so a number with no
                // member in the ticketing enum passes through as an undefined value rather than
                // being rejected.
                yield return new Entitlement
                {
                    Id = t.ExternalTicketId,
                    Barcode = Convert.FromBase64String(t.Barcode),
                    MetaData = t.LayoutData,
                    TicketStatus = (Contracts.Orders.TicketStatus)t.TicketStatus
                };
            }
        }

        /// <summary>
        ///     Converts the order.
        /// </summary>
        /// <param name="timeService"></param>
        /// <param name="productService"></param>
        /// <param name="ticketingService"></param>
        /// <param name="webApiOrder">The input order.</param>
        /// <returns></returns>
        public static IOrder ConvertOrder(
            ITimeService timeService, IProductService productService, ITicketingService ticketingService, Order webApiOrder, IAuthentication auth = null, IAppLog logger = null)
        {            
            // Stays null when the order carries no pay method, and the order's PayMethod is then
            // null.
            IPayMethod payMethod = null;
            // ConvertPayMethod runs ConvertChargeCardEnumType, which throws for a null or unknown
            // charge card type. An order whose pay method has such a type therefore cannot be
            // converted at all, even though the pay method itself is optional.
            if (webApiOrder.PayMethod != null)
                payMethod = ConvertPayMethod(webApiOrder.PayMethod);
            

            // Sales are collected eagerly into a list, so every product service lookup for every
            // sale runs inside ConvertOrder, unlike the lazy ConvertPricedProducts.
            var sales = new List<ISale>();
            // webApiOrder.Sales is enumerated twice: here, and again when TotalAmount is summed
            // after the loop. A null Sales throws NullReferenceException here.
            foreach (var saleItem in webApiOrder.Sales)
            {
                // The tariff version is resolved once per sale and passed to every product service
                // lookup below, so they all see the same version.
                var tarifVersion = productService.GetPossibleTariffVersion(saleItem.Product.Pv, saleItem.Product.Tariffversion);

                // Remains null when neither a start nor a destination can be built, and the sale's
                // Relation is then null.
                TariffRelation tariffRelation = null;

                // A start station is used only when it has an id and both coordinates. Without all
                // three, the start falls back to the tariff zone, and if there is no zone id
                // either, no start is set.
                if ((saleItem.TariffPointRelation?.TariffPointStart?.Station?.Ident != null)
                     && (saleItem.TariffPointRelation?.TariffPointStart?.Station?.XGeo != null)
                     && (saleItem.TariffPointRelation?.TariffPointStart?.Station?.YGeo != null))
                {
                    // A station start is typed Fixed. Its modes of transport come from the
                    // station's MeansOfTransport text, parsed by
                    // StationCache.ParseModesOfTransport into flags and then split into single
                    // modes by ConvertModeOfTransportToList. The zone fields are copied as well
                    // when the start also has a tariff zone; otherwise they stay null.
                    tariffRelation = new TariffRelation
                    {
                        Start = new TariffPoint
                        {
                            Id = saleItem.TariffPointRelation.TariffPointStart.Station.Ident,
                            Ifopt = saleItem.TariffPointRelation.TariffPointStart.Station.Ifopt,
                            Name = saleItem.TariffPointRelation.TariffPointStart.Station.Description,
                            Location = new Location
                            {
                                Latitude = saleItem.TariffPointRelation.TariffPointStart.Station.XGeo.Value,
                                Longitude = saleItem.TariffPointRelation.TariffPointStart.Station.YGeo.Value
                            },
                            Type = TariffPointType.Fixed,
                            ModesOfTransport = ConvertModeOfTransportToList(
                                    StationCache.ParseModesOfTransport(
                                           saleItem.TariffPointRelation?.TariffPointStart?.Station?.MeansOfTransport, logger)),
                            ZoneDescription = saleItem.TariffPointRelation?.TariffPointStart?.Tariffzone?.Description,
                            ZoneShortDescription = saleItem.TariffPointRelation?.TariffPointStart.Tariffzone?.ShortDescription,
                            ZoneId = saleItem.TariffPointRelation?.TariffPointStart?.Tariffzone?.Ident
                        }
                    };
                }
                else if(saleItem.TariffPointRelation?.TariffPointStart?.Tariffzone?.Ident != null)
                {
                    // A zone start is typed Variable and carries no modes of transport. Its id,
                    // Ifopt and name come from the zone itself, and the same zone values are
                    // repeated into the Zone fields, so ZoneId equals Id for this kind of point.
                    var tarifPoint = new TariffPoint
                    {
                        Id = saleItem.TariffPointRelation.TariffPointStart.Tariffzone.Ident,
                        Ifopt = saleItem.TariffPointRelation.TariffPointStart.Tariffzone.Ifopt,
                        Name = saleItem.TariffPointRelation.TariffPointStart.Tariffzone.Description,
                        Type = TariffPointType.Variable,
                        ZoneDescription = saleItem.TariffPointRelation?.TariffPointStart?.Tariffzone?.Description,
                        ZoneShortDescription = saleItem.TariffPointRelation?.TariffPointStart?.Tariffzone?.ShortDescription,
                        ZoneId = saleItem.TariffPointRelation?.TariffPointStart?.Tariffzone?.Ident
                    };

                    // Zone coordinates are optional. Without both of them the zone point keeps no
                    // Location instead of getting zeros.
                    if ((saleItem.TariffPointRelation?.TariffPointStart?.Tariffzone?.XGeo != null)
                             && (saleItem.TariffPointRelation?.TariffPointStart?.Tariffzone?.YGeo != null))
                    {
                        tarifPoint.Location = new Location
                        {
                            Latitude = saleItem.TariffPointRelation.TariffPointStart.Tariffzone.XGeo.Value,
                            Longitude = saleItem.TariffPointRelation.TariffPointStart.Tariffzone.YGeo.Value
                        };
                    }
                    // A relation built from a zone start holds only Start at this point; the
                    // destination block below may add to it.
                    tariffRelation = new TariffRelation
                    {
                        Start = tarifPoint
                    };
                }

                // The destination follows the same station-then-zone order as the start. It
                // creates the relation when no start was found, so a relation can hold only a
                // destination.
                if (saleItem.TariffPointRelation?.TariffPointEnd?.Station?.Ident != null && saleItem.TariffPointRelation?.TariffPointEnd?.Station?.XGeo != null && saleItem.TariffPointRelation?.TariffPointEnd?.Station?.YGeo != null)
                {
                    if (tariffRelation == null)
                        tariffRelation = new TariffRelation();
                    
                    // Mirrors the station start: typed Fixed, modes parsed from MeansOfTransport,
                    // and zone fields filled from the end's tariff zone when one is present.
                    tariffRelation.Destination = new TariffPoint
                    {
                        Id = saleItem.TariffPointRelation.TariffPointEnd.Station.Ident,
                        Ifopt = saleItem.TariffPointRelation.TariffPointEnd.Station.Ifopt,
                        Name = saleItem.TariffPointRelation.TariffPointEnd.Station.Description,
                        Location = new Location
                        {
                            Latitude = saleItem.TariffPointRelation.TariffPointEnd.Station.XGeo.Value,
                            Longitude = saleItem.TariffPointRelation.TariffPointEnd.Station.YGeo.Value,
                        },
                        Type = TariffPointType.Fixed,
                        ModesOfTransport = ConvertModeOfTransportToList(
                                StationCache.ParseModesOfTransport(
                                        saleItem.TariffPointRelation?.TariffPointEnd?.Station?.MeansOfTransport, logger)),
                        ZoneDescription = saleItem.TariffPointRelation?.TariffPointEnd?.Tariffzone?.Description,
                        ZoneShortDescription = saleItem.TariffPointRelation?.TariffPointEnd?.Tariffzone?.ShortDescription,
                        ZoneId = saleItem.TariffPointRelation?.TariffPointEnd?.Tariffzone?.Ident
                    };
                }
                else if (saleItem.TariffPointRelation?.TariffPointEnd?.Tariffzone?.Ident != null)
                {
                    if (tariffRelation == null)
                        tariffRelation = new TariffRelation();

                    // Same shape as the zone start and typed Variable. Location is added only when
                    // both zone coordinates are present.
                    var tarifPoint = new TariffPoint{
                        Id = saleItem.TariffPointRelation.TariffPointEnd.Tariffzone.Ident,
                        Ifopt = saleItem.TariffPointRelation.TariffPointEnd.Tariffzone.Ifopt,
                        Name = saleItem.TariffPointRelation.TariffPointEnd.Tariffzone.Description,
                        Type = TariffPointType.Variable,
                        ZoneDescription = saleItem.TariffPointRelation?.TariffPointEnd?.Tariffzone?.Description,
                        ZoneShortDescription = saleItem.TariffPointRelation?.TariffPointEnd?.Tariffzone?.ShortDescription,
                        ZoneId = saleItem.TariffPointRelation?.TariffPointEnd?.Tariffzone?.Ident
                    };

                    if ((saleItem.TariffPointRelation?.TariffPointEnd?.Tariffzone?.XGeo != null)
                             && (saleItem.TariffPointRelation?.TariffPointEnd?.Tariffzone?.YGeo != null))
                    {
                        tarifPoint.Location = new Location
                        {
                            Latitude = saleItem.TariffPointRelation.TariffPointEnd.Tariffzone.XGeo.Value,
                            Longitude = saleItem.TariffPointRelation.TariffPointEnd.Tariffzone.YGeo.Value,
                        };
                    }
                    tariffRelation.Destination = tarifPoint;
                }

                // ConvertOnlineTickets is lazy. Barcodes are decoded only when Entitlements is
                // enumerated, so a bad barcode fails there and not inside ConvertOrder.
                var onlineTickets = ConvertOnlineTickets(saleItem.OnlineTickets);

                // These parameter definitions feed both ProductParameterSets and
                // RequiredParameters below. When the product service returns null, the sale still
                // gets built with an empty parameter set list and no required parameters, whereas
                // ConvertPricedProducts drops such a product.
                var parameters = productService.CreateParameters(
                    saleItem.Product.IdentExternal,
                    saleItem.Product.Price.PriceLevelIdent,
                    saleItem.Product.Pv,
                    tarifVersion);

                // The address is fetched once for each sale. Only its first and last name reach
                // ReferenceData, and the gender there is always Other.
                var user = ticketingService.GetAddress();

                // Both names are null when GetAddress returns null, and ReferenceData then carries
                // null names rather than being left out.
                var firstName = user?.Firstname;
                var lastName = user?.Lastname;

                // These rules use the resolved tarifVersion. Their SelectionUnit also becomes the
                // TripDate parameter's unit when the parameter sets are built below.
                var validityRules = CreateValidityRules(timeService,
                                                        productService,
                                                        saleItem.Product.IdentExternal,
                                                        saleItem.Product.Price.PriceLevelIdent,
                                                        saleItem.Product.Pv,
                                                        tarifVersion);

                // used for returntraveldate ("Gültig bis")
                var returnDateValidityUnit = ConvertTimeUnitType(productService.PurchaseInAdvanceSelectionUnit(
                                                        saleItem.Product.IdentExternal,
                                                        saleItem.Product.Price.PriceLevelIdent,
                                                        saleItem.Product.Pv,
                                                        tarifVersion,
                                                        forReturnDateParameter: true));

                // Price reads Amount.Value without a check, so a sale whose product price has no
                // amount throws InvalidOperationException here; ConvertPricedProducts skips such
                // products instead. TarifInfo formats the raw Tariffversion, not the resolved
                // tarifVersion, day first: day 5 of month 3 gives "05.03." followed by the
                // four-digit year. Currency and VAT are fixed strings and are not read from the
                // sale. Each resource id lookup receives the same four keys: IdentExternal,
                // PriceLevelIdent, Pv and the resolved version.
                var saleResult = new Models.Shop.Sale
                {
                    Price = saleItem.Product.Price.Amount.Value,
                    Entitlements = onlineTickets,
                    ProductId = saleItem.Product.Ident,
                    ProductClassId = saleItem.Product.IdentExternal,
                    GroupNameResourceId = productService.GetGroupId(saleItem.Product.IdentExternal, saleItem.Product.Price.PriceLevelIdent, saleItem.Product.Pv, tarifVersion),
                    ProductNameResourceId = productService.GetProductNameId(saleItem.Product.IdentExternal, saleItem.Product.Price.PriceLevelIdent, saleItem.Product.Pv, tarifVersion),
                    SpecificProductNameResourceId = productService.GetSpecificProductNameId(saleItem.Product.IdentExternal, saleItem.Product.Price.PriceLevelIdent, saleItem.Product.Pv, tarifVersion),
                    ProductDetailResourceId = productService.GetProductDetailId(saleItem.Product.IdentExternal, saleItem.Product.Price.PriceLevelIdent, saleItem.Product.Pv, tarifVersion),
                    ProductHintResourceId = productService.GetProductHintId(saleItem.Product.IdentExternal, saleItem.Product.Price.PriceLevelIdent, saleItem.Product.Pv, tarifVersion),
                    MaxEntitlementCount = saleItem.Product.EntitlementQuantity,
                    BuyingWithoutEntitlementActivationPossible = productService.HasBuyingWithoutEntitlementActivationPossible(saleItem.Product.IdentExternal, saleItem.Product.Price.PriceLevelIdent, saleItem.Product.Pv, tarifVersion),
                    Name = saleItem.Product.Description,
                    TarifId = saleItem.Product.Pv,
                    TarifInfo = saleItem.Product.Tariffversion.ToString(TarifInfoDateFormat),
                    SaleId = saleItem.SaleIdentifier,
                    ReceiptReferenceNumber = saleItem.ReceiptReferenceNumber,
                    Relation = tariffRelation,
                    RequestedCredentials = EntitlementReferenceType.PersonReference,
                    ValidityRules = validityRules,
                    ProductParameterSets = CreateProductParameterSets(
                        productService,
                        parameters,
                        saleItem.Product,
                        validityRules.SelectionUnit,
                        returnDateValidityUnit,
                        saleItem,
                        logger),
                    RequiredParameters = CreateRequiredParameters(parameters, saleItem.Product, logger),
                    ReferenceData = CreateEntitlementReference(firstName, lastName, Contracts.Common.Gender.Other),
                    IsRefunded = saleItem.IsRefunded,
                    IsRefund = saleItem.IsRefund,
                    RefundFor = saleItem.RefundFor,
                    Pv = saleItem.Product.Pv,
                    Currency = "EUR",
                    VAT = "5%",
                    RedeemUntil = saleItem.RedeemUntil,
                    RefundForSaleId = saleItem.RefundForSaleIdentifier,
                    RefundForOrderId = saleItem.RefundForOrderNumber.ToString(),
                    ReservationNumber = saleItem.ReservationNumber
                };

                sales.Add(saleResult);
            }

            // The order's own TotalAmount takes precedence. The sum over the sales is used only
            // when it is null. Sum skips null sale totals: sales of 2.50, null and 3.00 give 5.50.
            var totalAmount = webApiOrder.Sales.Sum(s => s.TotalAmount) ?? 0.0m;
            // Currency is taken from the first sale, which is always "EUR" here, and it is null
            // for an order without sales. Id is the order number as text. CancellationState is a
            // numeric cast between the two enums, so a number without a member passes through
            // unchecked.
            return new Models.Shop.Order
            {
                Id = webApiOrder.OrderNumber.ToString(),
                TotalPrice = webApiOrder.TotalAmount ?? totalAmount,
                TimeOfPurchase = webApiOrder.TimeOfSale,
                Currency = sales.FirstOrDefault()?.Currency,
                PayMethod = payMethod,
                Sales = sales,
                CancellationState = (Contracts.Orders.CancellationState)webApiOrder.CancellationState
            };
        }
       
        #endregion

        #region Complete registration

        /// <summary>
        /// Copies the registration response and maps its charge card type by member name. This
        /// switch is separate from ConvertChargeCardEnumType, so the two can accept different sets
        /// of card types.
        /// </summary>
        public static CompleteRegistrationResult ConvertCompleteRegistration(VasWebApi.Models.Payment.CompleteRegistrationResponse response)
        {
            var result = new CompleteRegistrationResult
            {
                CardValidUntil = response.CardValidUntil,
                ExternalCustomerNumber = response.ExternalCustomerNumber,
                ExternalReferenceNumber = response.ExternalReferenceNumber,
                Holder = response.Holder,
                Ident = response.Ident,
                Info = response.Info,
            };

            // Charge card types without a case here throw ArgumentOutOfRangeException. This
            // includes Sepa_Lastschrift_Payment and CreditCard_DISCOVER, which
            // ConvertChargeCardEnumType does accept.
            switch (response.ChargeCardType)
            {
                case ChargeCardTypeEnum.CreditCard_MyOne:
                    result.ChargeCardType = ChargeCardType.CreditCard_MyOne;
                    break;
                case ChargeCardTypeEnum.CreditCard_Western_Union:
                    result.ChargeCardType = ChargeCardType.CreditCard_Western_Union;
                    break;
                case ChargeCardTypeEnum.CreditCard_VISA:
                    result.ChargeCardType = ChargeCardType.CreditCard_VISA;
                    break;
                case ChargeCardTypeEnum.CreditCard_MAESTRO:
                    result.ChargeCardType = ChargeCardType.CreditCard_MAESTRO;
                    break;
                case ChargeCardTypeEnum.BANK_Direktueberweisung:
                    result.ChargeCardType = ChargeCardType.BANK_Direktueberweisung;
                    break;
                case ChargeCardTypeEnum.CreditCard_DINERS:
                    result.ChargeCardType = ChargeCardType.CreditCard_DINERS;
                    break;
                case ChargeCardTypeEnum.SofortOberweisung:
                    result.ChargeCardType = ChargeCardType.SofortOberweisung;
                    break;
                case ChargeCardTypeEnum.CreditCard_Internal_Voucher:
                    result.ChargeCardType = ChargeCardType.CreditCard_Internal_Voucher;
                    break;
                case ChargeCardTypeEnum.CreditCard_AMERICAN_EXPRESS:
                    result.ChargeCardType = ChargeCardType.CreditCard_AMERICAN_EXPRESS;
                    break;
                case ChargeCardTypeEnum.ChipperZahlung:
                    result.ChargeCardType = ChargeCardType.ChipperZahlung;
                    break;
                case ChargeCardTypeEnum.CreditCard_MyOne_HFU_Recruitment:
                    result.ChargeCardType = ChargeCardType.CreditCard_MyOne_HFU_Recruitment;
                    break;
                case ChargeCardTypeEnum.CreditCard_MasterCard:
                    result.ChargeCardType = ChargeCardType.CreditCard_MasterCard;
                    break;
                case ChargeCardTypeEnum.WillkommenBonus:
                    result.ChargeCardType = ChargeCardType.WillkommenBonus;
                    break;
                case ChargeCardTypeEnum.CreditCard_Weekly_Invoicing:
                    result.ChargeCardType = ChargeCardType.CreditCard_Weekly_Invoicing;
                    break;
                case ChargeCardTypeEnum.CreditCard_MPASS_MasterCard:
                    result.ChargeCardType = ChargeCardType.CreditCard_MPASS_MasterCard;
                    break;
                case ChargeCardTypeEnum.AtuxBonslip:
                    result.ChargeCardType = ChargeCardType.AtuxBonslip;
                    break;
                case ChargeCardTypeEnum.CreditCard_MyOne_gallerie_Kooperation:
                    result.ChargeCardType = ChargeCardType.CreditCard_MyOne_gallerie_Kooperation;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return result;
        }

        /// <summary>
        /// Copies the four fields of a start-registration response unchanged; nothing is converted
        /// or checked.
        /// </summary>
        public static StartRegisterResult ConvertStartRegistration(VasWebApi.Models.Payment.StartRegistrationResponse response)
        {
            var result = new StartRegisterResult
            {
                HtmlCode = response.HtmlCode,
                PayMethodId = response.PayMethodId,
                RedirectUrl = response.RedirectUrl,
                UserId = response.UserId
            };
            return result;
        }

        #endregion

        #region OrderHistory

        /// <summary>
        /// Builds the history eagerly: one SaleHistoryEntryTs for each sale and, inside each, one
        /// entry for each entitlement. A null SaleHistory or EntitlementHistory throws
        /// NullReferenceException, while missing layout data does not.
        /// </summary>
        public static OrderHistoryTs ConvertOrderHistory(this VasWebApi.Models.ProductSearch.OrderHistory orderHistory)
        {
            var tsEntries = new List<SaleHistoryEntryTs>();
            foreach (var orderHistoryEntry in orderHistory.SaleHistory)
            {
                // A fresh list for each sale keeps entitlements from leaking between sale entries.
                var ehTsEntries = new List<EntitlementHistoryEntryTs>();
                foreach (var eh in orderHistoryEntry.EntitlementHistory)
                {
                    // Missing layout data still produces a CommonLayoutDataTs. Price,
                    // TicketLayoutType and Vat fall back to 0 and the other fields to null, so a
                    // consumer cannot tell a real zero price from absent layout data.
                    var ehTs = new EntitlementHistoryEntryTs
                    {
                        LayoutData = new CommonLayoutDataTs
                        {
                            Price = eh.LayoutData?.Price ?? 0,
                            TicketId = eh.LayoutData?.TicketId,
                            CurrencyCode = eh.LayoutData?.CurrencyCode,
                            ValidFrom = eh.LayoutData?.ValidFrom,
                            ValidTo = eh.LayoutData?.ValidTo,
                            CreatedOn = eh.LayoutData?.CreatedOn,
                            PurchaseDate = eh.LayoutData?.PurchaseDate,
                            TicketLayoutType = eh.LayoutData?.TicketLayoutType ?? 0,
                            Vat = eh.LayoutData?.Vat ?? 0,
                            TariffClassName = eh.LayoutData?.TariffClassName,
                            TariffProductName = eh.LayoutData?.TariffProductName,
                            TariffClassTag = eh.LayoutData?.TariffClassTag,
                            TariffLevelTag = eh.LayoutData?.TariffLevelTag,
                            PriceLevelTag = eh.LayoutData?.PriceLevelTag,
                            PriceLevel = eh.LayoutData?.PriceLevel
                        },
                        TicketId = eh.TicketId
                    };
                    ehTsEntries.Add(ehTs);
                }

                // Sale fields are copied unchanged; only the entitlement list is converted.
                var tsEntry = new SaleHistoryEntryTs
                {
                    Price = orderHistoryEntry.Price,
                    EntitlementQuantity = orderHistoryEntry.EntitlementQuantity,
                    IsRefunded = orderHistoryEntry.IsRefunded,
                    ProductName = orderHistoryEntry.ProductName,
                    ProductId = orderHistoryEntry.ProductId,
                    TariffVersion = orderHistoryEntry.TariffVersion,
                    SaleId = orderHistoryEntry.SaleId,
                    EntitlementHistory = ehTsEntries
                };

                tsEntries.Add(tsEntry);
            }

            var orderHistoryTs = new OrderHistoryTs
            {
                OrderNumber = orderHistory.OrderNumber,
                TimeOfSale = orderHistory.TimeOfSale,
                SaleHistory = tsEntries
            };

            return orderHistoryTs;
        }

        #endregion
        /// <summary>
        ///     Converts the orders.
        /// </summary>
        /// <param name="timeService"></param>
        /// <param name="productService"></param>
        /// <param name="stationCache"></param>
        /// <param name="ticketingService"></param>
        /// <param name="orders">The orders.</param>
        /// <returns></returns>
        public static IEnumerable<IOrder> ConvertOrders(
            ITimeService timeService, IProductService productService, IStationCache stationCache, ITicketingService ticketingService, IEnumerable<Order> orders, IAuthentication auth = null)
        {
            // A null order list gives an empty sequence. Each order is converted lazily, once on
            // every enumeration.
            if (orders != null)
            {
                foreach (var order in orders)
                {
                    // Each order is converted in full, with all its product service calls, when
                    // the consumer reaches it. An exception from one order stops the enumeration
                    // at that order, and orders already yielded are not affected.
                    yield return ConvertOrder(timeService, productService, ticketingService, order, auth);
                }
            }
        }

        #region OrderImage


        /// <summary>
        ///     Converts the images for the given order
        /// </summary>
        /// <param name="response">The order image response.</param>
        /// <returns></returns>
        public static OrderImageModel ConvertImageOrder(this OrderImageResponseDomainModel response)
        {
            // Sales is a lazy sequence. The response's sales and tickets are read only when a
            // consumer enumerates them.
            var imagesModel = new OrderImageModel
            {
                OrderNumber = response.OrderNumber,
                Sales = GetSaleImagesModel(response)
            };
            return imagesModel;
        }

        /// <summary>
        /// Lazy: one SaleImageModel for each sale, whose OnlineTickets is itself lazy, so nothing
        /// in the response is read until both levels are enumerated. Enumerating twice builds new
        /// model objects each time, so the consumer should not rely on object identity between
        /// passes.
        /// </summary>
        private static IEnumerable<SaleImageModel> GetSaleImagesModel(
            OrderImageResponseDomainModel response)
        {
            foreach (var sale in response.Sales)
            {
                var saleImagesModel = new SaleImageModel
                {
                    SaleIdentifier = sale.SaleIdentifier,
                    OnlineTickets = GetOnlineTicketsImageModel(sale)
                };
                yield return saleImagesModel;
            }
        }

        /// <summary>
        /// Copies id, error and layouted image for each ticket. A ticket that carries an Error is
        /// passed on like any other and is not filtered out.
        /// </summary>
        private static IEnumerable<OnlineTicketImageModel> GetOnlineTicketsImageModel(
            SaleImageResponseDomainModel response)
        {
            foreach (var onlineTicketImage in response.OnlineTickets)
            {
                var onlineTicketImageModel = new OnlineTicketImageModel
                {
                    ExternalTicketId = onlineTicketImage.ExternalTicketId,
                    Error = onlineTicketImage.Error,
                    LayoutedImage = onlineTicketImage.LayoutedImage
                };
                yield return onlineTicketImageModel;
            }
        }

        #endregion

        #region PayMethods

        /// <summary>
        /// Type comes from ConvertChargeCardEnumType, which throws for a null or unknown card type,
        /// so such a pay method is never returned. A missing CardValidUntil is replaced by a fixed
        /// default date, so ValidTo always has a value. Mode goes through ConvertPayMethodMode,
        /// which falls back to K1L1_UNDEFINED instead of throwing.
        /// </summary>
        public static IPayMethod ConvertPayMethod(VasWebApiPayMethod payMethodWebApi)
        {
            var payMethodType = ConvertChargeCardEnumType(payMethodWebApi.ChargeCardType);

            var result = new Models.Shop.PayMethod
            {
                Id = payMethodWebApi.Ident,
                Type = payMethodType,
                ValidTo = payMethodWebApi.CardValidUntil ??
                          new DateTime(2099, 12, 31),
                Info = payMethodWebApi.Info,
                Holder = payMethodWebApi.Holder,
                Mode = ConvertPayMethodMode(payMethodWebApi.PayMethodMode)
            };
            return result;
        }

        /// <summary>
        /// Works like ConvertPayMethod but starts from a registration response. Mode is set
        /// straight to K1L1_UNDEFINED because no mode is read from the response.
        /// </summary>
        public static IPayMethod ConvertCompleteRegistrationPayMethod(VasWebApi.Models.Payment.CompleteRegistrationResponse payMethodWebApi)
        {
            var payMethodType = ConvertChargeCardEnumType(payMethodWebApi.ChargeCardType);

            var result = new Models.Shop.PayMethod
            {
                Id = payMethodWebApi.Ident,
                Type = payMethodType,
                ValidTo = payMethodWebApi.CardValidUntil ??
                          new DateTime(2099, 12, 31),
                Info = payMethodWebApi.Info,
                Holder = payMethodWebApi.Holder,
                Mode = PayMethodMode.K1L1_UNDEFINED
            };
            return result;
        }

        #endregion

        #region PricedProduct

        /// <summary>
        /// Tells whether one filter entry agrees with a priced product. The key must already be
        /// lowercase. Unknown keys never match, so a filter that uses them can only be chosen
        /// through its other keys.
        /// </summary>
        private static bool IsMatch(
                PricedProduct pricedProduct,
                string loweredKey,
                string value)
        {
            // SortNumber is compared directly. The three other keys walk into the product's
            // relation; like viatext, the two zone keys read From.Tariffzone or To.Tariffzone
            // through their property chain directly.
            switch (loweredKey)
            {
                case "sortnumber":
                    return pricedProduct.SortNumber == value;
                case "viatext":
                    // This reads through Relation and ViaText without null checks. A product
                    // without a relation or via text cannot be tested for this key.
                    return pricedProduct.Relation.ViaText.ViaText == value;
                case "starttariffzoneident":
                    return pricedProduct.Relation.From.Tariffzone.Ident == value;
                case "destinationtariffzoneident":
                    return pricedProduct.Relation.To.Tariffzone.Ident == value;
                default:
                    return false;
            }
        }

        /// <summary>
        ///     Converts the priced products.
        /// </summary>
        /// <param name="timeService">The time service.</param>
        /// <param name="productService">The product service.</param>
        /// <param name="session">The ticketing service session.</param>
        /// <param name="pricedProducts">The priced products.</param>
        /// <param name="isTicketingApi">if set to <c>true</c> [ticketing API].</param>
        /// <param name="logger"></param>
        /// <returns></returns>
        public static IEnumerable<IProduct> ConvertPricedProducts(
            ITimeService timeService, IProductService productService, ISession session, IEnumerable<PricedProduct> pricedProducts, bool isTicketingApi = false, IAppLog logger = null, IEnumerable<VasWebApi.Models.ProductSearchInfo.ProductRequest> productRequests = null, bool fillStartAndDestStationParameter = false,
            IEnumerable<VasWebApi.Models.ProductSearchInfo.TariffInfo> tarifficationData = null)
        {
            // Because this method is an iterator, even this setup runs only on the first MoveNext,
            // not at the call. It runs again on each new enumeration, so a change to the session
            // between two enumerations shows up in the second one.
            IAddress user = null;
            string firstName = "";
            string lastName = "";

            if (session != null)
            {
                // The address of type All is preferred, then the first address of any type.
                // Without a session, or when the user has no addresses, the names stay empty and
                // no reference data is filled.
                user = session.User?.Addresses?.FirstOrDefault(a => a.AddressType == Contracts.User.AddressType.All) ??
                          session.User?.Addresses?.FirstOrDefault();
                // The names come from the chosen address, not from the user's own FirstName and
                // LastName.
                firstName = user?.Firstname;
                lastName = user?.Lastname;
            }

            // The counter is used only for the verbose log line.
            var count = 0;
            // A null pricedProducts throws NullReferenceException on the first MoveNext, not when
            // the method is called.
            foreach (var pricedProduct in pricedProducts)
            {               
                // The logged index is zero-based and counts every input product, including the
                // products that are skipped further down.
                logger?.Verbose($"PricedProduct[{count}]: {pricedProduct.Description}");                
                count++;

                // The resolved version is used for every product service lookup of this product.
                // TarifInfo below still formats the raw Tariffversion.
                var tariffVersion = productService.GetPossibleTariffVersion(pricedProduct.Pv, pricedProduct.Tariffversion);

                // The parameters are fetched before the price check, so a product is looked up
                // even if it is then skipped for lacking an amount.
                var parameters = productService.CreateParameters(
                    pricedProduct.IdentExternal,
                    pricedProduct.Price.PriceLevelIdent,
                    pricedProduct.Pv,
                    tariffVersion);

                // Products for which the product service builds no parameters are left out of the
                // result.
                if (parameters == null)
                    continue;

                // Products without a price amount are left out, so Price.Amount.Value below never
                // sees null.
                if (!pricedProduct.Price.Amount.HasValue)
                    continue;

                // Validity rules are built before the station block. Their SelectionUnit sets the
                // TripDate parameter's unit, and returnDateValidityUnit below sets the ReturnDate
                // parameter's unit.
                var validityRules = CreateValidityRules(timeService,
                                                        productService,
                                                        pricedProduct.IdentExternal,
                                                        pricedProduct.Price.PriceLevelIdent,
                                                        pricedProduct.Pv,
                                                        tariffVersion);

                // used for returntraveldate ("Gültig bis")
                var returnDateValidityUnit = ConvertTimeUnitType(productService.PurchaseInAdvanceSelectionUnit(
                                                        pricedProduct.IdentExternal,
                                                        pricedProduct.Price.PriceLevelIdent,
                                                        pricedProduct.Pv,
                                                        tariffVersion,
                                                        forReturnDateParameter: true));

                // Computed once and reused in the product initializer; ConvertOrder makes the same
                // lookup inline.
                bool hasBuyingWithoutEntitlementActivationPossible =
                    productService.HasBuyingWithoutEntitlementActivationPossible(
                        pricedProduct.IdentExternal,
                        pricedProduct.Price.PriceLevelIdent,
                        pricedProduct.Pv,
                        tariffVersion);
                WebApiTariffPoint startTariffPointTps = null;
                WebApiTariffPoint destinationTariffPointTps = null;

                // Stations are copied into parameter tariff points only when the caller asks for
                // it. Otherwise both stay null and the parameters have no preselected station.
                if (fillStartAndDestStationParameter)
                {
                    // Both points are created empty before any check, so with the flag set the
                    // parameters always receive non-null tariff points, even when no station or
                    // zone data is copied into them.
                    startTariffPointTps = new WebApiTariffPoint();
                    destinationTariffPointTps = new WebApiTariffPoint();

                    var relation = pricedProduct.Relation;
                    // A product without a relation borrows the relation of the first priced
                    // product. This enumerates pricedProducts a second time.
                    if (relation == null)
                        relation = pricedProducts.FirstOrDefault().Relation;

                    // The destination station is copied only inside this start station check. A
                    // relation with a To station but no From station therefore gives no
                    // destination station, although its zone may still be copied below.
                    if (relation?.From?.Station != null)
                    {
                        startTariffPointTps.Station = relation?.From?.Station;
                        // Type is copied from the relation point. ConvertTariffPoint later chooses
                        // between Station and Tariffzone by this Type, not by which of them was
                        // copied.
                        startTariffPointTps.Type = relation.From.Type;

                        if (relation?.To?.Station != null)
                        {
                            destinationTariffPointTps.Station = relation?.To.Station;
                            destinationTariffPointTps.Type = relation.To.Type;
                        }
                    }
                    // Zone data is added on top of the station data already copied, and Type is
                    // set again from the same relation.
                    if (relation?.From?.Tariffzone != null)
                    {
                        startTariffPointTps.TariffPointIdent = relation?.From?.TariffPointIdent;
                        startTariffPointTps.Tariffzone = relation?.From?.Tariffzone;
                        startTariffPointTps.City = relation?.From?.City;
                        startTariffPointTps.District = relation?.From?.District;
                        startTariffPointTps.Nation = relation?.From?.Nation;
                        startTariffPointTps.Pv = relation?.From?.Pv;
                        startTariffPointTps.Type = relation.From.Type;

                        // This zone check reads pricedProduct.Relation rather than the borrowed
                        // relation. When the product had no relation of its own, no destination
                        // zone is copied.
                        if (pricedProduct.Relation?.To?.Tariffzone != null)
                        {
                            destinationTariffPointTps.TariffPointIdent = relation?.To?.TariffPointIdent;
                            destinationTariffPointTps.Tariffzone = relation?.To?.Tariffzone;
                            destinationTariffPointTps.City = relation?.To?.City;
                            destinationTariffPointTps.District = relation?.To?.District;
                            destinationTariffPointTps.Nation = relation?.To?.Nation;
                            destinationTariffPointTps.Pv = relation?.To?.Pv;
                            destinationTariffPointTps.Type = relation.To.Type;
                        }
                    }
                }


                // The price is taken as given, and Currency is fixed to EUR for every converted
                // product.
                var prod = new ShopProduct
                {
                    ProductId = pricedProduct.Ident,
                    ProductClassId = pricedProduct.IdentExternal,
                    Price = pricedProduct.Price.Amount.Value,
                    Name = pricedProduct.Description,
                    GroupNameResourceId = productService.GetGroupId(pricedProduct.IdentExternal, pricedProduct.Price.PriceLevelIdent, pricedProduct.Pv, tariffVersion),
                    ProductNameResourceId = productService.GetProductNameId(pricedProduct.IdentExternal, pricedProduct.Price.PriceLevelIdent, pricedProduct.Pv, tariffVersion),
                    SpecificProductNameResourceId = productService.GetSpecificProductNameId(pricedProduct.IdentExternal, pricedProduct.Price.PriceLevelIdent, pricedProduct.Pv, tariffVersion),
                    ProductDetailResourceId = productService.GetProductDetailId(pricedProduct.IdentExternal, pricedProduct.Price.PriceLevelIdent, pricedProduct.Pv, tariffVersion),
                    ProductHintResourceId = productService.GetProductHintId(pricedProduct.IdentExternal, pricedProduct.Price.PriceLevelIdent, pricedProduct.Pv, tariffVersion),
                    Currency = "EUR",
                    MaxEntitlementCount = pricedProduct.EntitlementQuantity,
                    BuyingWithoutEntitlementActivationPossible = hasBuyingWithoutEntitlementActivationPossible,
                    TarifId = pricedProduct.Pv,
                    TarifInfo = pricedProduct.Tariffversion.ToString(TarifInfoDateFormat),
                    Relation = ConvertRelation(pricedProduct.Relation),
                    ValidityRules = validityRules,
                    ProductParameterSets = CreateProductParameterSets(
                        productService,
                        parameters,
                        pricedProduct,
                        validityRules.SelectionUnit,
                        returnDateValidityUnit, null, logger, startTariffPointTps, destinationTariffPointTps),
                    RequestedCredentials = EntitlementReferenceType.PersonReference,
                    RequiredParameters = CreateRequiredParameters(parameters, pricedProduct, logger),
                    ReferenceData = new EntitlementReference(),
                    Pv = pricedProduct.Pv
                };

                // Reference data is filled only outside the ticketing API and only when both names
                // are non-blank. Otherwise it stays an empty EntitlementReference.
                if (!string.IsNullOrWhiteSpace(firstName) && !string.IsNullOrWhiteSpace(lastName) && !isTicketingApi)
                {
                    prod.ReferenceData = CreateEntitlementReference(firstName, lastName, Contracts.Common.Gender.Other);
                }

                // Any enumerates productRequests, and FirstOrDefault below enumerates it again.
                // Without product requests, AdditionalInfo and ProductRequest keep their defaults
                // on the product.
                if (productRequests != null && productRequests.Any())
                {
                    // A priced product is tied to its request by ProductRequestId, and the first
                    // request with that id wins. If none has it, productRequest stays null and the
                    // filter steps are skipped.
                    var productRequest =
                        productRequests.FirstOrDefault(
                            pr => pr.ProductRequestId == pricedProduct.ProductRequestId);

                    // AdditionalInfo is an empty dictionary, never null, whenever product requests
                    // were passed in, even if no filter matched.
                    IDictionary<string, string> additionalInfo = new Dictionary<string, string>();
                    // Set to true once any rule of any filter has matched. It decides whether the
                    // request is narrowed to that filter before encoding.
                    var additionalInfoSet = false;

                    // Every filter is tested against the rules in the order of
                    // MatchResultFilterRules. A rule key that the filter lacks is skipped. The
                    // first rule whose value differs from the product ends the check of that
                    // filter. When several filters pass, the last one tested becomes the
                    // additional info.
                    if (productRequest?.MatchResultFilters != null)
                    {
                        // Filters are tested in list order, and additionalInfo ends up as the last
                        // filter that was recorded.
                        foreach (var filter in productRequest.MatchResultFilters)
                        {
                            // Rules are the keys the request names for matching, in the request's
                            // own order. A null rule list throws here.
                            foreach (var rule in productRequest.MatchResultFilterRules)
                            {
                                // TryGetValue uses the filter dictionary's own key comparer, so
                                // whether a rule spelled "SortNumber" finds a key "sortnumber"
                                // depends on how that dictionary was created.
                                if (filter.TryGetValue(rule, out var value))
                                {
                                    // Keys are lowered before matching because IsMatch only knows
                                    // lowercase keys. Values are compared with ordinal string
                                    // equality.
                                    if (!IsMatch(pricedProduct, rule.ToLower(), value))
                                    {
                                        break;
                                    }
                                    
                                    // The filter is recorded as soon as one of its rules matches,
                                    // before the next rule is tested. With rules sortnumber then
                                    // viatext, a filter whose sortnumber matches and whose viatext
                                    // differs is still recorded, because the break happens only
                                    // after this assignment.
                                    additionalInfo = filter;
                                    additionalInfoSet = true;
                                }
                            }
                            
                        }
                    }

                    // AdditionalInfo refers to the filter dictionary itself, not a copy, so a
                    // change made through the product also shows in the request's filter.
                    prod.AdditionalInfo = additionalInfo;
                    
                    // The request's filter list is saved so it can be put back after
                    // serialization. The same request object can match several priced products,
                    // and the next one must see every filter, not only the one kept for this
                    // product.
                    var matchResults = productRequest?.MatchResultFilters;
                        
                    // Only a request whose filters matched is narrowed before encoding. For
                    // example, a request with three filters where the second matches is encoded
                    // with that single filter, and afterwards its list of three is restored.
                    if (additionalInfoSet)
                    {
                        productRequest.MatchResultFilters =
                            new List<IDictionary<string, string>> { additionalInfo };
                    }
                    // ProductRequest carries the request as UTF-8 JSON in Base64. Anything that
                    // reads it back must decode the Base64 first and then deserialize the JSON.
                    var productRequestJson = JsonConvert.SerializeObject(productRequest);
                    // When no request has the product's id, productRequest is null and the JSON
                    // text is the literal null, so ProductRequest holds the Base64 of "null"
                    // rather than an empty string.
                    var bytes = System.Text.Encoding.UTF8.GetBytes(productRequestJson);
                    prod.ProductRequest = Convert.ToBase64String(bytes);
                    // This puts the full filter list back on the shared request. When no filters
                    // were present, matchResults is null and nothing is restored.
                    if (matchResults != null)
                    {
                        productRequest.MatchResultFilters = matchResults;
                    }
                }

                // Results are produced lazily. All product service calls for a product run only
                // when a consumer reaches it, and again on each new enumeration.
                yield return prod;
            }
        }

        /// <summary>
        /// Replaces the product's relation with stations taken from the request: the first and last
        /// waypoints when the request has any, otherwise the From and To stations of the request's
        /// relation. TxIdent and Vias are kept from the product's current relation. The start and
        /// destination station parameters of the first parameter set, if present, are then pointed
        /// at the same tariff points.
        /// </summary>
        private static void VelmetoProductStationHack(IAppLog logger, ShopProduct product, VasWebApi.Models.ProductSearchInfo.ProductRequest productRequest)
        {
            logger?.Log(LogLevel.Verbose, "PricedProduct HACK!");
            TariffPoint start = null;
            TariffPoint destination = null;
            if (productRequest?.Waypoints != null && productRequest != null && productRequest.Waypoints.Any())
            {
                // With a single waypoint, FirstOrDefault and LastOrDefault return the same entry,
                // so start and destination are built from one station.
                start = CreateStationTariffPoint(productRequest?.Waypoints?.FirstOrDefault());
                destination = CreateStationTariffPoint(productRequest?.Waypoints?.LastOrDefault());
            }
            else
            {
                // Without waypoints each end is set on its own, so a missing From or To station
                // leaves only that end null.
                if(productRequest?.Relation?.From?.Station != null)
                {
                    start = CreateStationTariffPoint(productRequest.Relation.From.Station) ;
                }
                if (productRequest?.Relation?.To?.Station != null)
                {
                    destination = CreateStationTariffPoint(productRequest.Relation.To.Station);
                }
            }
            // Vias and TxIdent come from the product's relation as it stood before this call, so
            // only start and destination change.
            var relation = new TariffRelation
            {
                TxIdent = product?.Relation?.TxIdent,
                Vias = product?.Relation?.Vias,
                Start = start,
                Destination = destination
            };

            logger?.Log(LogLevel.Verbose, $"PricedProduct Relation Start:{relation.Start.Name}, Dest:{relation.Destination.Name}");
            product.Relation = relation;
            // Only the first parameter set is searched. The as-cast gives null for a parameter
            // that has the right Type but belongs to another class, and that parameter is then
            // left alone.
            var startStationParameter = product?.ProductParameterSets?.FirstOrDefault()?.ProductParameters?.FirstOrDefault(x => x.Type == Contracts.Products.ProductParameterType.StartStation) as StartStationParameter;
            if (startStationParameter != null)
            {
                // The parameter object belongs to the product's parameter set, so setting
                // TariffPoint changes what every consumer of this product sees.
                startStationParameter.TariffPoint = start;
            }

            var destinationStationParameter = product?.ProductParameterSets?.FirstOrDefault()?.ProductParameters?.FirstOrDefault(x => x.Type == Contracts.Products.ProductParameterType.DestinationStation) as DestinationStationParameter;
            if (destinationStationParameter != null)
            {
                destinationStationParameter.TariffPoint = destination;
            }
        }

        /// <summary>
        /// Builds a Fixed tariff point from a waypoint. Missing coordinates become 0 through
        /// GetValueOrDefault, the name is the cleaned LongDescription, and the modes of transport
        /// are parsed lazily from the MeansOfTransport text.
        /// </summary>
        private static TariffPoint CreateStationTariffPoint(Station waypoint)
        {
            return new TariffPoint
            {
                Type = TariffPointType.Fixed,
                Id = waypoint?.Ident,
                Ifopt = waypoint?.Ifopt,
                Location = new Location
                {
                    Latitude = waypoint.YGeo.GetValueOrDefault(),
                    Longitude = waypoint.XGeo.GetValueOrDefault()
                },
                ModesOfTransport = ConvertMeansOfTransport(waypoint.MeansOfTransport),
                Name = TextConvertion.CleanUpDescription(waypoint.LongDescription)
            };
        }

        /// <summary>
        /// Same as the waypoint overload, but the name comes from Description instead of
        /// LongDescription.
        /// </summary>
        private static TariffPoint CreateStationTariffPoint(TariffPointIdentification tariffPoint)
        {
            return new TariffPoint
            {
                Type = TariffPointType.Fixed,
                Id = tariffPoint?.Ident,
                Ifopt = tariffPoint?.Ifopt,
                Location = new Location
                {
                    Latitude = tariffPoint.YGeo.GetValueOrDefault(),
                    Longitude = tariffPoint.XGeo.GetValueOrDefault()
                },
                ModesOfTransport = ConvertMeansOfTransport(tariffPoint.MeansOfTransport),
                Name = TextConvertion.CleanUpDescription(tariffPoint.Description)
            };
        }

        /// <summary>
        /// Every price gives one option. Currency is read with Value, so a price without a
        /// currency, or a null price, throws.
        /// </summary>
        public static IEnumerable<CurrencyForPayParameter> GetPossibleValuesOfCurrencyPayParameter(IEnumerable<Price> prices)
        {
            // Lazy: each price becomes an option only when enumerated. A null currency therefore
            // throws when the possible values are read, not when the CurrencyForPay parameter is
            // built.
            foreach (var price in prices) yield return new CurrencyForPayParameter
            {
                Amount = price?.Amount,
                Currency = (Contracts.Shop.Currencies)(price?.Currency).Value
            };
        }
        #endregion

        #region Session
        /// <summary>
        /// Converts the ticketingService session to a web api session.
        /// </summary>
        /// <param name="oldSession">The old session.</param>
        public static ISession ConvertSession(Ralranor.App.Module.VasWebApi.Contracts.IVasWebApiSession oldSession)
        {
            // A null session converts to null.
            if (oldSession != null)
            {
                // Credentials are always created, even when the session has none; Email and
                // Password are then null.
                var credentials = new Credentials
                {
                    Email = oldSession.Credentials?.Email,
                    Password = oldSession.Credentials?.Password
                };
                ReadOnlyCollection<IAddress> addresses = null;

                // Addresses are set only when login data exists. Login data without addresses
                // gives an empty read-only list. Without login data, User.Addresses keeps its
                // default.
                if (oldSession.LoginData != null)
                {
                    var addrs = new List<IAddress>();
                    if (oldSession.LoginData?.Addresses != null)
                    {
                        // ConvertAddress throws for an address type it does not list, and that
                        // aborts the whole session conversion.
                        foreach (var vasAddress in oldSession.LoginData?.Addresses)
                        {
                            var address = ConvertAddress(vasAddress);
                            addrs.Add(address);
                        }
                    }

                    addresses = new ReadOnlyCollection<IAddress>(addrs);
                }

                // Customer may be null. Every customer-based user field is then null, and Gender
                // falls to Mr through the blank-salutation branch.
                var customer = oldSession.LoginData?.Customer;

                // Gender is derived from Salutation, not from the customer's Gender. A blank
                // salutation, or text equal to "Sir" under ordinal comparison, gives Mr, and any
                // other text gives Mrs. For example "Madam" gives Mrs, and so do "sir" and "Sir "
                // with a trailing space. ConvertCustomerData uses the customer's Gender field
                // instead.
                var user = new Models.Account.User
                {
                    FirstName = customer?.Firstname,
                    LastName = customer?.Lastname,
                    PhoneNumber = customer?.Telephone,
                    BirthDate = customer?.BirthDate,
                    CustomerNumber = customer?.CustomerNumber,
                    Addition = customer?.Addition,
                    DataProtectionRulesAcceptanceDate = customer?.DataProtectionRulesAcceptanceDate,
                    DataProtectionRulesAccepted = customer?.DataProtectionRulesAccepted,
                    GeneralTermsAndConditionsAcceptanceDate = customer?.GeneralTermsAndConditionsAcceptanceDate,
                    GeneralTermsAndConditionsAccepted = customer?.GeneralTermsAndConditionsAccepted,
                    MarketingByMailAcceptanceDate = customer?.MarketingByMailAcceptanceDate,
                    MarketingByMailAccepted = customer?.MarketingByMailAccepted,
                    Gender = string.IsNullOrWhiteSpace(customer?.Salutation) ? Contracts.Common.Gender.Mr
                        : customer.Salutation.Equals("Sir", StringComparison.Ordinal) ? Contracts.Common.Gender.Mr : Contracts.Common.Gender.Mrs
                };

                if (addresses != null)
                {
                    user.Addresses = addresses;
                }

                // IsPseudonymous defaults to false without login data. BackgroundSystemType goes
                // through ConvertTargetSystem, which throws for a target system it does not list.
                var session = new Session
                {
                    Credentials = credentials,
                    User = user,
                    IsPseudonymous = oldSession.LoginData?.IsPseudonymous ?? false,
                    BackgroundSystemType = ConvertTargetSystem(oldSession.TargetSystem),
                    Token = oldSession.LoginData?.Token
                };
                return session;
            }
            return null;
        }
        #endregion

        #region TariffPoint

        /// <summary>
        /// The stations are already parsed, so ModeOfTransport is a flag value that
        /// ConvertModeOfTransportToList splits, rather than text. Each station becomes a Fixed
        /// tariff point carrying its zone fields, and the Cast only changes the static element
        /// type.
        /// </summary>
        public static IEnumerable<ITariffPoint> ConvertStations(IEnumerable<Stations.Station> stations)
        {
            // Select is lazy, so the station list is read again on every enumeration.
            return stations.Select(station => new TariffPoint
            {
                Location =
                    new Location
                    {
                        Latitude = station.Latitude,
                        Longitude = station.Longitude
                    },
                Id = station.Ident,
                Ifopt = station.Ifopt,
                Name = station.Name,
                Type = TariffPointType.Fixed,
                ModesOfTransport = ConvertModeOfTransportToList(station.ModeOfTransport),
                ZoneId = station.Zone,
                ZoneDescription = station.ZoneDescription,
                ZoneShortDescription = station.ZoneShortDescription
            }).Cast<ITariffPoint>();
        }
        #endregion

        #region TargetSystem

        /// <summary>
        /// Converts the ticketingService target system to a web api target system.
        /// </summary>
        /// <param name="environmentTargetSystem">The target system.</param>
        /// <returns>
        /// The web api target system.
        /// </returns>
        /// <exception cref="System.ArgumentOutOfRangeException" />
        public static BackgroundSystemType ConvertTargetSystem(
            this VasWebApi.Contracts.TargetSystem environmentTargetSystem)
        {
            // Any target system not listed throws ArgumentOutOfRangeException.
            switch (environmentTargetSystem)
            {
                case VasWebApi.Contracts.TargetSystem.Local:
                    return BackgroundSystemType.Local;
                case VasWebApi.Contracts.TargetSystem.Production:
                    return BackgroundSystemType.Production;
                case VasWebApi.Contracts.TargetSystem.Testing:
                    return BackgroundSystemType.Testing;
                case VasWebApi.Contracts.TargetSystem.Integration:
                    return BackgroundSystemType.Integration;
                default:
                    throw new ArgumentOutOfRangeException(
                        nameof(environmentTargetSystem), environmentTargetSystem, null);
            }
        }

        #endregion

        #region Validity rules

        /// <summary>
        /// Makes three product service lookups with the same four keys and the tariff version that
        /// the caller resolved. At both call sites gattungsId is the product's IdentExternal.
        /// </summary>
        public static IValidityDefinitionConstraint CreateValidityRules(
            ITimeService timeService,
            IProductService productService,
            string gattungsId,
            string priceLevelId,
            string tariffId,
            DateTime tariffVersion)
        {
            // MaxPurchaseDate is the current server time plus the product's maximum purchase in
            // advance. For example, 10:00 plus three days gives 10:00 three days later. It is
            // based on the server clock, not the device clock.
            var validityRules = new ValidityDefinitionConstraint
            {
                MaxPurchaseDate = timeService.CurrentServerTime.Add(productService.GetMaximumPurchaseInAdvance(gattungsId, priceLevelId, tariffId, tariffVersion)),
                MustStartAtTheBeginningOf = ConvertTimeUnitType(productService.PurchaseInAdvanceMustStartAtBeginningOf(gattungsId, priceLevelId, tariffId, tariffVersion)),
                // used to check PIA restrictions: the earlierst selectable date
                SelectionUnit = ConvertTimeUnitType(productService.PurchaseInAdvanceSelectionUnit(gattungsId, priceLevelId, tariffId, tariffVersion, forReturnDateParameter: false))
            };

            return validityRules;
        }

        #endregion
        #region ModeOfTransport

        /// <summary>
        /// The text is split on ';' and each token is matched exactly and case-sensitively. Unknown
        /// tokens are dropped and duplicates are kept. For example, "Bus;U;X;Bus" gives Bus, UBahn,
        /// Bus. Blank or null input gives an empty sequence.
        /// </summary>
        private static IEnumerable<ModeOfTransport> ConvertMeansOfTransport(string meansOfTransport)
        {
            if (!string.IsNullOrWhiteSpace(meansOfTransport))
            {
                // Split keeps empty tokens, so "Bus;;T" gives "Bus", "" and "T", and the empty one
                // falls to the default branch and is dropped. Tokens are not trimmed, so " Bus"
                // with a leading space is dropped too.
                var meansOfTransports = meansOfTransport.Split(';');

                foreach (var meansOfTransportItem in meansOfTransports)
                {
                    // The iterator is lazy, so the string is split again each time the resulting
                    // ModesOfTransport value is enumerated.
                    switch (meansOfTransportItem)
                    {
                        case "Bus":
                            yield return ModeOfTransport.Bus;
                            break;
                        case "T":
                            yield return ModeOfTransport.Tram;
                            break;
                        case "U":
                            yield return ModeOfTransport.UBahn;
                            break;
                        case "S":
                            yield return ModeOfTransport.SBahn;
                            break;
                        case "RB":
                            yield return ModeOfTransport.RB;
                            break;
                        case "RE":
                            yield return ModeOfTransport.RE;
                            break;
                        // "Regio" and "Regi" both map to Train.
                        case "Regio":
                            yield return ModeOfTransport.Train;
                            break;
                        case "Fern":
                            yield return ModeOfTransport.Train_Long_Distance;
                            break;
                        case "Regi":
                            yield return ModeOfTransport.Train;
                            break;
                        // The three spellings of the ferry token all map to Ferry.
                        case "Fähre":
                        case "Faehre":
                        case "F¿hre": // hack because of encoding in ticketing service...
                            yield return ModeOfTransport.Ferry;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a flag set into a list of single modes. The output always follows the order of the
        /// checks below, whatever the order in the input. For example, Tram plus Bus gives Bus,
        /// then Tram.
        /// </summary>
        private static IEnumerable<ModeOfTransport> ConvertModeOfTransportToList(
            ModeOfTransport modeOfTransport)
        {
            // HasFlag is true when every bit of the tested member is set in the input. A member
            // that is zero, or that combines other members, would therefore also be yielded
            // whenever its bits are present.
            if (modeOfTransport.HasFlag(ModeOfTransport.Bus))
            {
                yield return ModeOfTransport.Bus;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.SBahn))
            {
                yield return ModeOfTransport.SBahn;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.Ferry))
            {
                yield return ModeOfTransport.Ferry;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.Train_Long_Distance))
            {
                yield return ModeOfTransport.Train_Long_Distance;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.Train))
            {
                yield return ModeOfTransport.Train;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.UBahn))
            {
                yield return ModeOfTransport.UBahn;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.RE))
            {
                yield return ModeOfTransport.RE;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.RB))
            {
                yield return ModeOfTransport.RB;
            }
            if (modeOfTransport.HasFlag(ModeOfTransport.Tram))
            {
                yield return ModeOfTransport.Tram;
            }
        }

        #endregion       

        #region Relation

        /// <summary>
        /// No relation is built without a TxIdent, even when From or To are filled.
        /// </summary>
        private static ITariffRelation ConvertRelation(Relation relation)
        {
            if (relation == null || relation.TxIdent == null)
            {
                return null;
            }
            TariffPoint from = null;
            TariffPoint to = null;
            List<ITariffPoint> via = null;

            // From and To are handled the same way: a Fixed point reads only Station, and Beeline
            // and Variable points read only Tariffzone, whatever else the point carries.
            if (relation.From != null)
            {
                // A point whose type converts to null, such as Unknown or Polygon, is left out, so
                // Start or Destination can be null on a relation that is returned.
                var type = ConvertTariffPointType(relation.From.Type);
                if (type != null)
                {
                    switch (type.Value)
                    {
                        // Fixed points are read from Station. Beeline and Variable points are read
                        // from Tariffzone. If the object the type expects is missing, the point is
                        // left out.
                        case Contracts.Tariff.TariffPointType.Fixed:

                            // Missing coordinates become 0 here, whereas ConvertOrder leaves a
                            // zone point with no Location at all when its coordinates are missing.
                            var fixStation = relation.From.Station;
                            if (fixStation != null)
                            {
                                // ZoneShortDescription is filled from the station's own
                                // ShortDescription, and ZoneId and ZoneDescription are left unset
                                // on relation points.
                                from = new TariffPoint
                                {
                                    Id = fixStation.Ident,
                                    Ifopt = fixStation.Ifopt,
                                    Name = TextConvertion.CleanUpDescription(fixStation.Description),
                                    Location = new Location
                                    {
                                        Latitude = fixStation.XGeo.GetValueOrDefault(),
                                        Longitude = fixStation.YGeo.GetValueOrDefault()
                                    },
                                    ModesOfTransport = ConvertMeansOfTransport(fixStation.MeansOfTransport),
                                    Type = type.Value,
                                    ZoneShortDescription = fixStation?.ShortDescription
                                };
                            }
                            break;

                        case Contracts.Tariff.TariffPointType.Beeline:
                        case Contracts.Tariff.TariffPointType.Variable:

                            var variableStation = relation.From.Tariffzone;
                            if (variableStation != null)
                            {
                                from = new TariffPoint
                                {
                                    Id = variableStation.Ident,
                                    Ifopt = variableStation.Ifopt,
                                    Name = TextConvertion.CleanUpDescription(variableStation.Description),
                                    Location = new Location
                                    {
                                        Latitude = variableStation.XGeo.GetValueOrDefault(),
                                        Longitude = variableStation.YGeo.GetValueOrDefault()
                                    },
                                    ModesOfTransport = ConvertMeansOfTransport(variableStation.MeansOfTransport),
                                    Type = type.Value,
                                    ZoneShortDescription = variableStation?.ShortDescription
                                };
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            // The destination follows exactly the same rules as the start point above.
            if (relation.To != null)
            {
                var type = ConvertTariffPointType(relation.To.Type);
                if (type != null)
                {
                    switch (type.Value)
                    {
                        case Contracts.Tariff.TariffPointType.Fixed:

                            var toStation = relation.To.Station;

                            if (toStation != null)
                            {
                                to = new TariffPoint
                                {
                                    Id = toStation.Ident,
                                    Ifopt = toStation.Ifopt,
                                    Name = TextConvertion.CleanUpDescription(toStation.Description),
                                    Location = new Location
                                    {
                                        Latitude = toStation.XGeo.GetValueOrDefault(),
                                        Longitude = toStation.YGeo.GetValueOrDefault()
                                    },
                                    ModesOfTransport = ConvertMeansOfTransport(toStation.MeansOfTransport),
                                    Type = type.Value,
                                    ZoneShortDescription = toStation?.ShortDescription
                                };
                            }
                            break;

                        case Contracts.Tariff.TariffPointType.Beeline:
                        case Contracts.Tariff.TariffPointType.Variable:

                            var variableStation = relation.To.Tariffzone;
                            if (variableStation != null)
                            {
                                to = new TariffPoint
                                {
                                    Id = variableStation.Ident,
                                    Ifopt = variableStation.Ifopt,
                                    Name = TextConvertion.CleanUpDescription(variableStation.Description),
                                    Location = new Location
                                    {
                                        Latitude = variableStation.XGeo.GetValueOrDefault(),
                                        Longitude = variableStation.YGeo.GetValueOrDefault()
                                    },
                                    ModesOfTransport = ConvertMeansOfTransport(variableStation.MeansOfTransport),
                                    Type = type.Value,
                                    ZoneShortDescription = variableStation?.ShortDescription
                                };
                            }
                            break;

                        default:
                            break;
                    }
                }
            }

            // A structured via takes precedence over ViaText. A via whose data is missing still
            // gives an empty list, not null.
            if (relation.Via != null)
            {
                // The structured via produces at most one point, so Vias holds zero or one entry.
                via = new List<ITariffPoint>();

                var type = ConvertTariffPointType(relation.Via.Type);
                if (type != null)
                {
                    switch (type.Value)
                    {
                        case Contracts.Tariff.TariffPointType.Fixed:

                            var viaStation = relation.Via.Station;
                            TariffPoint viaPoint = null;

                            if (viaStation != null)
                            {
                                viaPoint = new TariffPoint
                                {
                                    Id = viaStation.Ident,
                                    Ifopt = viaStation.Ifopt,
                                    Name = TextConvertion.CleanUpDescription(viaStation.Description),
                                    Location = new Location
                                    {
                                        Latitude = viaStation.XGeo.GetValueOrDefault(),
                                        Longitude = viaStation.YGeo.GetValueOrDefault()
                                    },
                                    ModesOfTransport = ConvertMeansOfTransport(viaStation.MeansOfTransport),
                                    Type = type.Value,
                                    ZoneShortDescription = viaStation?.ShortDescription
                                };
                            }

                            if (viaPoint != null)
                                via.Add(viaPoint);
                            break;

                        case Contracts.Tariff.TariffPointType.Beeline:
                        case Contracts.Tariff.TariffPointType.Variable:

                            var variableViaStation = relation.Via.Tariffzone;
                            if (variableViaStation != null)
                            {
                                via.Add(new TariffPoint
                                {
                                    Id = variableViaStation.Ident,
                                    Ifopt = variableViaStation.Ifopt,
                                    Name = TextConvertion.CleanUpDescription(variableViaStation.Description),
                                    Location = new Location
                                    {
                                        Latitude = variableViaStation.XGeo.GetValueOrDefault(),
                                        Longitude = variableViaStation.YGeo.GetValueOrDefault()
                                    },
                                    ModesOfTransport = ConvertMeansOfTransport(variableViaStation.MeansOfTransport),
                                    Type = type.Value,
                                    ZoneShortDescription = variableViaStation?.ShortDescription
                                });
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            else if (relation.ViaText != null)
            {
                via = new List<ITariffPoint>();

                // A text via is always Variable and carries only an id and the display text, with
                // no location, modes of transport or Ifopt.
                var viaPoint = new TariffPoint()
                {
                    Id = relation.ViaText.Ident,
                    Name = relation.ViaText.DisplayText,
                    Type = TariffPointType.Variable
                };

                via.Add(viaPoint);
            }

            // TxIdent is copied as is; the check at the top guarantees it is not null.
            var result = new TariffRelation
            {
                Start = from,
                Destination = to,
                Vias = via,
                TxIdent = relation.TxIdent
            };

            return result;
        }

        /// <summary>
        /// Returns null when the type does not convert or when the object the type expects is
        /// missing, so callers must accept a null tariff point.
        /// </summary>
        public static ITariffPoint ConvertTariffPoint(WebApiTariffPoint tariffPoint)
        {
            // Unlike ConvertRelation, zone fields are filled for every converted point. A Fixed
            // point reads Tariffzone's members directly, so a station point needs a tariff zone as
            // well. Modes of transport are not set by this converter.
            var tariffPointType = ConvertTariffPointType(tariffPoint.Type);
            if (tariffPointType != null)
            {
                switch (tariffPointType.Value)
                {
                    case TariffPointType.Fixed:
                        var tariffStation = tariffPoint.Station;
                        if (tariffStation != null)
                        {
                            var shopTariffPoint = new TariffPoint
                            {
                                Id = tariffStation.Ident,
                                Ifopt = tariffStation.Ifopt,
                                Name = TextConvertion.CleanUpDescription(tariffStation.Description),
                                Location = new Location
                                {
                                    Latitude = tariffStation.XGeo.GetValueOrDefault(),
                                    Longitude = tariffStation.YGeo.GetValueOrDefault()
                                },
                                Type = tariffPointType.Value,
                                ZoneId = tariffPoint.Tariffzone.Ident,
                                ZoneDescription = tariffPoint.Tariffzone.Description,
                                ZoneShortDescription = tariffPoint.Tariffzone.ShortDescription,
                            };
                            return shopTariffPoint;
                        }
                        break;
                    case TariffPointType.Beeline:
                    case TariffPointType.Variable:
                        var tariffZone = tariffPoint.Tariffzone;
                        if (tariffZone != null)
                        {
                            var shopTariffPoint = new TariffPoint
                            {
                                Id = tariffZone.Ident,
                                Ifopt = tariffZone.Ifopt,
                                Name = TextConvertion.CleanUpDescription(tariffZone.Description),
                                Location = new Location
                                {
                                    Latitude = tariffZone.XGeo.GetValueOrDefault(),
                                    Longitude = tariffZone.YGeo.GetValueOrDefault()
                                },
                                Type = tariffPointType.Value,
                                ZoneId = tariffPoint.Tariffzone.Ident,
                                ZoneDescription = tariffPoint.Tariffzone.Description,
                                ZoneShortDescription = tariffPoint.Tariffzone.ShortDescription,
                            };
                            return shopTariffPoint;
                        }
                        break;
                    default:
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Unknown and Polygon give null so that callers skip the point. Any value outside the
        /// listed ones throws.
        /// </summary>
        private static TariffPointType? ConvertTariffPointType(TariffPointTypes fromType)
        {
            switch (fromType)
            {
                case TariffPointTypes.Unknown:
                case TariffPointTypes.Polygon:
                    return null;
                case TariffPointTypes.Beeline:
                    return TariffPointType.Beeline;
                // Station maps to Fixed and Tariffzone to Variable, the names that the relation
                // and tariff point converters switch on.
                case TariffPointTypes.Station:
                    return TariffPointType.Fixed;
                case TariffPointTypes.Tariffzone:
                    return TariffPointType.Variable;
                default:
                    throw new ArgumentOutOfRangeException(nameof(fromType), fromType, null);
            }
        }

        #endregion Relation

        /// <summary>
        ///     Converts the type of the time unit.
        /// </summary>
        /// <param name="timeUnitType">Type of the time unit.</param>
        /// <returns></returns>
        private static TimeValidityUnit ConvertTimeUnitType(TimeUnitType? timeUnitType)
        {
            // Thirty-minute units are treated as minutes. Null and units without a case give None.
            if (timeUnitType != null)
            {
                switch (timeUnitType)
                {
                    case TimeUnitType.Minute:
                        return TimeValidityUnit.Minute;
                    case TimeUnitType.ThirtyMinutes:
                        // The thirty-minute step itself is lost in this mapping, so a caller sees
                        // plain minute steps.
                        return TimeValidityUnit.Minute;
                    case TimeUnitType.Hour:
                        return TimeValidityUnit.Hour;
                    case TimeUnitType.Day:
                        return TimeValidityUnit.Day;
                    case TimeUnitType.Month:
                        return TimeValidityUnit.Month;
                    default:
                        break;
                }
            }
            // Callers receive None both for a missing unit and for one without a case, so they
            // cannot tell the two apart.
            return TimeValidityUnit.None;
        }

        #region EntitlementReference

        /// <summary>
        /// Creates the entitlement reference.
        /// </summary>
        /// <param name="firstName">The first name.</param>
        /// <param name="lastName">The last name.</param>
        /// <param name="gender">The gender.</param>
        /// <returns></returns>
        private static IEntitlementReference CreateEntitlementReference(
            string firstName, string lastName, Contracts.Common.Gender gender)
        {
            // The identification media type is always None.
            var entitlementReference = new EntitlementReference
            {
                Type = EntitlementReferenceType.PersonReference,
                FirstName = firstName,
                Name = lastName,
                Gender = gender,
                IDMEdiaType = IdentificationMediaType.None
            };
            return entitlementReference;
        }

        #endregion
        #region ProductRequest

        /// <summary>
        /// Wraps all parameters in a single set. ToList forces CreateProductParameters here, so a
        /// throw for an unknown parameter type happens while the product or sale is built, not
        /// later when the set is read.
        /// </summary>
        private static IList<IProductParameterSet> CreateProductParameterSets(
            IProductService productService,
            IEnumerable<ProductParameter.IProductParameter> parameters,
            PricedProduct pricedProduct,
            TimeValidityUnit timeValidityUnit,
            TimeValidityUnit returnDateValidityUnit,
            Sale sale = null,
            IAppLog logger = null,
            WebApiTariffPoint startStation = null,
            WebApiTariffPoint destinationStation = null)
        {
            var productParameterSets = new List<IProductParameterSet>();
            // When there are no parameters the result is an empty list, never null.
            if (parameters != null)
            {
                var productParameterSet = new ProductParameterSet
                {
                    ProductParameters = CreateProductParameters(
                        productService,
                        parameters,
                        pricedProduct,
                        timeValidityUnit,
                        returnDateValidityUnit,
                        sale,
                        logger,
                        startStation,
                        destinationStation).ToList()
                };
                productParameterSets.Add(productParameterSet);
            }
            return productParameterSets;
        }

        private static IEnumerable<IProductParameter> CreateProductParameters(
            IProductService productService,
            IEnumerable<ProductParameter.IProductParameter> parameters,
            PricedProduct pricedProduct,
            TimeValidityUnit timeValidityUnit,
            TimeValidityUnit returnDateValidityUnit,
            Sale sale,
            IAppLog logger,
            WebApiTariffPoint startStation,
            WebApiTariffPoint destinationStation)
        {
            // The keys come from the product itself. For a sale, ConvertOrder passes
            // saleItem.Product, so these keys match the ones it used for its own lookups.
            var gattungsId = pricedProduct.IdentExternal;
            var priceLevelId = pricedProduct.Price.PriceLevelIdent;
            var tariffId = pricedProduct.Pv;
            // The tariff version is resolved again here from the product, rather than taken from
            // the caller.
            var tariffVersion = productService.GetPossibleTariffVersion(tariffId, pricedProduct.Tariffversion);

            // Parameters come out in input order. ComfortClass and Via produce no entry, so the
            // output can be shorter than the input.
            foreach (var parameter in parameters)
            {
                switch (parameter.Type)
                {
                    case ParamOnScreenTypeType.Validity:
                        // GetPossibleParameter is called when the parameter is built, but the
                        // OfType filter over its result runs each time PossibleValues is
                        // enumerated. Entries of another parameter class are dropped without
                        // notice.
                        yield return new ValidityParameter
                        {
                            Id = productService.GetParameterId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            TitleResourceId = productService.GetParameterTitleId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            DescriptionResourceId = productService.GetParameterDescriptionId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            PossibleValues = productService.GetPossibleParameter(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion).OfType<ValidityParameter>()
                        };
                        break;
                    case ParamOnScreenTypeType.PriceLevel:
                        // The id here is the product's own price level, not a lookup by parameter
                        // type as for the other parameters that carry an id.
                        yield return new PriceLevelParameter
                        {
                            Id = pricedProduct.Price.PriceLevelIdent,
                            TitleResourceId = productService.GetParameterTitleId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            DescriptionResourceId = productService.GetParameterDescriptionId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            PossibleValues = productService.GetPossibleParameter(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion).OfType<PriceLevelParameter>()
                        };
                        break;
                    case ParamOnScreenTypeType.TariffClass:
                        yield return new TariffClassParameter
                        {
                            Id = productService.GetParameterId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            TitleResourceId = productService.GetParameterTitleId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            DescriptionResourceId = productService.GetParameterDescriptionId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            PossibleValues = productService.GetPossibleParameter(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion).OfType<TariffClassParameter>()
                        };
                        break;
                    case ParamOnScreenTypeType.StartStation:
                        var startStationParameter = new StartStationParameter();
                        // A sale takes precedence over the station arguments. When a sale is
                        // given, startStation is ignored even if the sale has no start point.
                        if (sale != null)
                        {
                            if (sale.TariffPointRelation?.TariffPointStart != null)
                            {
                                // ConvertTariffPoint can return null, so the parameter may have no
                                // tariff point even when the sale has a start.
                                startStationParameter.TariffPoint = ConvertTariffPoint(sale.TariffPointRelation.TariffPointStart);
                            }
                        }
                        else if (startStation != null)
                        {
                            startStationParameter.TariffPoint = ConvertTariffPoint(startStation);
                        }
                        yield return startStationParameter;
                        break;
                    case ParamOnScreenTypeType.DestinationStation:
                        // Same order of precedence as the start: the sale first, then the
                        // destinationStation argument.
                        var destinationStationParameter = new DestinationStationParameter();
                        if (sale != null)
                        {
                            if (sale.TariffPointRelation?.TariffPointEnd != null)
                            {
                                destinationStationParameter.TariffPoint = ConvertTariffPoint(sale.TariffPointRelation.TariffPointEnd);
                            }
                        }
                        else if (destinationStation != null)
                        {
                            destinationStationParameter.TariffPoint = ConvertTariffPoint(destinationStation);
                        }
                        yield return destinationStationParameter;
                        break;
                    case ParamOnScreenTypeType.ComfortClass:
                        logger.Verbose("COMFORTCLASS parameter missing for  price product = " + pricedProduct.Description +
                                       " with ident = " + pricedProduct.Ident +
                                       " && identExternal = " + pricedProduct.IdentExternal);
                        break;
                    // The app's product presentation names the trip date Begin.
                    case ParamOnScreenTypeType.Begindatum:
                    case ParamOnScreenTypeType.TripDate:
                        // timeValidityUnit is the SelectionUnit of the validity rules, handed in
                        // by the caller.
                        var tripDateParameter = new TripDateParameter
                        {
                            TimeValidityUnit = timeValidityUnit
                        };
                        // For a sale, the selected trip date is the latest purchase date among its
                        // tickets.
                        if (sale != null)
                        {
                            // This reads CommonLayoutData on every ticket and uses Max, so every
                            // ticket of the sale needs layout data.
                            var lastRecentTripDate = sale.OnlineTickets.Max(t => t.CommonLayoutData.PurchaseDate);
                            // Finding the ticket with the maximum date and reading its date again
                            // gives that maximum; the MinValue fallback applies only when no
                            // ticket's date equals it. For tickets bought on two different days,
                            // the later day is selected.
                            tripDateParameter.SelectedDate = sale.OnlineTickets
                                .FirstOrDefault(t => t.CommonLayoutData.PurchaseDate == lastRecentTripDate)?
                                .CommonLayoutData.PurchaseDate ?? DateTime.MinValue;
                        }
                        // These three lookups run for new products and for sales alike.
                        tripDateParameter.PurchaseInAdvanceAllowed = productService.PurchaseInAdvanceAllowed(gattungsId, priceLevelId, tariffId, tariffVersion);
                        // false asks for the outbound window; the ReturnDate case below passes
                        // true.
                        tripDateParameter.PurchaseInAdvanceTimeWindow = productService.PurchaseInAdvanceTimeWindow(gattungsId, priceLevelId, tariffId, tariffVersion, false);
                        tripDateParameter.PurchaseInAdvanceRestrictions = productService.PurchaseInAdvanceRestrictions(gattungsId, priceLevelId, tariffId, tariffVersion);
                        yield return tripDateParameter;
                        break;
                    case ParamOnScreenTypeType.Via:
                        logger?.Verbose("VIA parameter missing for  price product = " + pricedProduct.Description +
                                        " with ident = " + pricedProduct.Ident +
                                        " && identExternal = " + pricedProduct.IdentExternal);
                        break;
                    case ParamOnScreenTypeType.BirthDate:
                        // PossibleValues is materialized with ToList here, unlike the lazy filters
                        // of the other parameters, so the filtered list is fixed when the
                        // parameter is built.
                        yield return new BirthDateParameter
                        {
                            Id = productService.GetParameterId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            TitleResourceId = productService.GetParameterTitleId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            DescriptionResourceId = productService.GetParameterDescriptionId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            PossibleValues = productService.GetPossibleParameter(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion).OfType<BirthDateParameter>().ToList()
                        };
                        break;
                    case ParamOnScreenTypeType.Offentitlement:
                        // No possible values are set for this parameter, only the id and the
                        // resource ids.
                        yield return new OffentitlementParameter
                        {
                            Id = productService.GetParameterId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            TitleResourceId = productService.GetParameterTitleId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            DescriptionResourceId = productService.GetParameterDescriptionId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion)
                        };
                        break;
                    case ParamOnScreenTypeType.Traveller:
                        // Item1 is the passenger count, and Item2 tells whether fewer passengers
                        // may be chosen.
                        var numberOfPassengers = productService.NumberOfPassengers(gattungsId, priceLevelId, tariffId, tariffVersion);
                        yield return new TravellerParameter
                        {
                            Count = numberOfPassengers.Item1,
                            LessAllowed = numberOfPassengers.Item2
                        };
                        break;
                    case ParamOnScreenTypeType.Gattung:
                        yield return new GattungsParameter
                        {
                            Id = productService.GetParameterId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            TitleResourceId = productService.GetParameterTitleId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            DescriptionResourceId = productService.GetParameterDescriptionId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            PossibleValues = productService.GetPossibleParameter(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion).OfType<GattungsParameter>()
                        };
                        break;
                    case ParamOnScreenTypeType.ServiceClass:
                        yield return new ServiceClassParameter
                        {
                            Id = productService.GetParameterId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            TitleResourceId = productService.GetParameterTitleId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            DescriptionResourceId = productService.GetParameterDescriptionId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            PossibleValues = productService.GetPossibleParameter(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion).OfType<ServiceClassParameter>()
                        };
                        break;
                    case ParamOnScreenTypeType.Reduction:
                        yield return new ReductionParameter
                        {
                            Id = productService.GetParameterId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            TitleResourceId = productService.GetParameterTitleId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            DescriptionResourceId = productService.GetParameterDescriptionId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            PossibleValues = productService.GetPossibleParameter(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion).OfType<ReductionParameter>()
                        };
                        break;
                    case ParamOnScreenTypeType.ReturnDate:
                        // The unit comes from returnDateValidityUnit, the selection unit looked up
                        // with forReturnDateParameter set to true.
                        var returnDateParameter = new ReturnDateParameter
                        {
                            TimeValidityUnit = returnDateValidityUnit
                        };
                        if (sale != null)
                        {
                            var returnTravelDate = sale.OnlineTickets.Max(t => t.CommonLayoutData.ReturnTravelDate);
                            returnDateParameter.SelectedDate = sale.OnlineTickets
                                .FirstOrDefault(t => t.CommonLayoutData.ReturnTravelDate == returnTravelDate)?
                                .CommonLayoutData.PurchaseDate ?? DateTime.Now;
                        }
                        // true selects the return-date window, which matches the flag used to look
                        // up returnDateValidityUnit.
                        returnDateParameter.PurchaseInAdvanceTimeWindow = productService.PurchaseInAdvanceTimeWindow(gattungsId, priceLevelId, tariffId, tariffVersion, true);
                        yield return returnDateParameter;
                        break;
                    // When the product has several prices, the first one sets Amount and Currency.
                    // Otherwise the single Price is used. Currency is read with Value, so a null
                    // currency throws InvalidOperationException.
                    case ParamOnScreenTypeType.CurrencyForPay:
                        // With Prices null, the options list holds just the single Price;
                        // otherwise every entry of Prices is offered. An empty Prices list has no
                        // first entry, so Currency is null and the parameter cannot be built.
                        yield return new CurrencyForPayParameter
                        {
                            TitleResourceId = productService.GetParameterTitleId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            DescriptionResourceId = productService.GetParameterDescriptionId(parameter.Type, gattungsId, priceLevelId, tariffId, tariffVersion),
                            Amount = pricedProduct.Prices == null ? pricedProduct.Price.Amount : pricedProduct.Prices?.FirstOrDefault()?.Amount,
                            Currency = (Contracts.Shop.Currencies)(pricedProduct.Prices == null ? pricedProduct.Price.Currency : pricedProduct.Prices?.FirstOrDefault()?.Currency).Value,
                            PossibleValues = GetPossibleValuesOfCurrencyPayParameter(pricedProduct.Prices ?? new List<Price>() { pricedProduct.Price })
                        };
                        break;
                    // Any parameter type without a case throws, which ends the conversion of the
                    // whole product list.
                    default:
                        logger?.Verbose(
                                () =>
                                $"THE parameter type = {parameter.Type} ({parameter.Type}) is missing for price product = {pricedProduct.Description}");
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// This mirrors CreateProductParameters for the required types. ComfortClass and Via are
        /// only logged and give no required entry, and an unknown type throws. The sequence is
        /// lazy, so the throw happens when the consumer enumerates it.
        /// </summary>
        private static IEnumerable<ProductParameterType> CreateRequiredParameters(
            IEnumerable<ProductParameter.IProductParameter> parameters,
            PricedProduct pricedProduct,
            IAppLog logger = null)
        {
            // A null parameter list yields no required parameters instead of throwing.
            if (parameters != null)
            {
                foreach (var productServiceParameter in parameters)
                {
                    switch (productServiceParameter.Type)
                    {
                        case ParamOnScreenTypeType.Validity:
                            yield return ProductParameterType.Validity;
                            break;
                        case ParamOnScreenTypeType.Gattung:
                            // Gattung is reported as TariffProduct, and Begindatum is folded into
                            // TripDate; the other types map to the ProductParameterType member of
                            // the same name.
                            yield return ProductParameterType.TariffProduct;
                            break;
                        case ParamOnScreenTypeType.TariffClass:
                            yield return ProductParameterType.TariffClass;
                            break;
                        case ParamOnScreenTypeType.StartStation:
                            yield return ProductParameterType.StartStation;
                            break;
                        case ParamOnScreenTypeType.DestinationStation:
                            yield return ProductParameterType.DestinationStation;
                            break;
                        case ParamOnScreenTypeType.ComfortClass:
                            logger.Verbose("comfortclass parameter missing for " + "" +
                                            " price product = " + pricedProduct.Description + " with ident = " +
                                            pricedProduct.Ident + " && identExternal = " +
                                            pricedProduct.IdentExternal);
                            break;
                        case ParamOnScreenTypeType.Begindatum:
                        case ParamOnScreenTypeType.TripDate:
                            yield return ProductParameterType.TripDate;
                            break;
                        case ParamOnScreenTypeType.Via:
                            logger.Verbose("via parameter missing for " + "" +
                                            " price product = " + pricedProduct.Description + " with ident = " +
                                            pricedProduct.Ident + " && identExternal = " +
                                            pricedProduct.IdentExternal);
                            break;
                        case ParamOnScreenTypeType.BirthDate:
                            yield return ProductParameterType.BirthDate;
                            break;
                        case ParamOnScreenTypeType.Offentitlement:
                            yield return ProductParameterType.OffEntitlement;
                            break;
                        case ParamOnScreenTypeType.Traveller:
                            yield return ProductParameterType.Traveller;
                            break;
                        case ParamOnScreenTypeType.Reduction:
                            yield return ProductParameterType.Reduction;
                            break;
                        case ParamOnScreenTypeType.ServiceClass:
                            yield return ProductParameterType.ServiceClass;
                            break;
                        case ParamOnScreenTypeType.ReturnDate:
                            yield return ProductParameterType.ReturnDate;
                            break;
                        case ParamOnScreenTypeType.PriceLevel:
                            yield return ProductParameterType.PriceLevel;
                            break;
                        case ParamOnScreenTypeType.CurrencyForPay:
                            yield return ProductParameterType.CurrencyForPay;
                            break;
                        default:
                            logger?.Verbose(
                                    () =>
                                    $"the parameter type = {productServiceParameter.Type} ({productServiceParameter.Type.ToString()}) is missing for price product = {pricedProduct.Description}");
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        #endregion

        #region  get password policy
        /// <summary>
        /// Copies the six password rule fields unchanged. The ticketing model receives no defaults
        /// or extra checks from this conversion.
        /// </summary>
        public static PasswordValidityRules ConvertPasswordSecurityRules(VasWebApi.Models.Account.PasswordSecurityRules passwordSecurityRules)
        {
            var result = new PasswordValidityRules
            {
                MaxPasswordLength = passwordSecurityRules.MaxPasswordLength,
                MinPasswordLength = passwordSecurityRules.MinPasswordLength,
                NumericCharacterCount = passwordSecurityRules.NumericCharacterCount,
                SpecialCharacterCount = passwordSecurityRules.SpecialCharacterCount,
                UpperCharacterCount = passwordSecurityRules.UpperCharacterCount,
                ValidSpecialCharacters = passwordSecurityRules.ValidSpecialCharacters
            };
            return result;
        }
        #endregion
    }
}
