/*
 * Maps ticketing data between two object models. Contract interfaces such as IProduct, IOrder,
 * ISale and the ordering result become concrete classes, and a second group of "Sharp" methods
 * maps concrete objects back to interface-typed ones. Top-level converters for products, orders,
 * sales and the shopping-cart result hand nested parts to per-type helpers for validity rules,
 * tariff relations, tariff points and product parameter sets, so one product or sale passes
 * through several helpers in a single call. Most collection converters are iterators, so
 * conversion runs only when the result is enumerated and builds new objects on every enumeration.
 * Many fields are cast rather than converted, so the target shares the source instance, and an
 * incompatible runtime type throws InvalidCastException. The class is static and keeps no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.NewProductParameter;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Purchase;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.VasWebApi.Contracts;
using Models = Ralranor.App.Module.Ticketing.TicketingService.Models;
using Contracts = Ralranor.App.Module.Ticketing.Contracts;
using NewProductParameter = Ralranor.App.Module.Ticketing.NewProductParameter;

namespace TicketingApiWrapper
{
    //Klasse TicketingApiConverter - Aufgabe: Type-Wrandlungen für die Methoden der TicketingApi
    public static class TicketingApiConverter
    {

        //###########################################################
        //### BEGIN Convert Product from Sharp to Native ############
        //###########################################################
        public static IEnumerable<Product> GetNativeProductCollect(IEnumerable<IProduct> productM)
        {
            // A null input yields an empty sequence rather than throwing. Because this is an
            // iterator, nothing here runs until the caller enumerates, and each enumeration builds
            // fresh Product objects.
            if (productM != null)
            {
                foreach (var item in productM)
                {

                    // Scalar fields are copied. ValidityRules, Relation and ProductParameterSets
                    // go through their own converters. ReferenceData and TicketHolder are plain
                    // casts, so the new Product holds the same instances as the source, a null
                    // stays null, and a different runtime type throws InvalidCastException.
                    // ProductParameterSets receives a lazy iterator, so parameter sets are rebuilt
                    // each time that property is enumerated.
                    var productW = new Product()
                    {
                        ProductId = item.ProductId,
                        ProductClassId = item.ProductClassId,
                        GroupNameResourceId = item.GroupNameResourceId,
                        ProductNameResourceId = item.ProductNameResourceId,
                        SpecificProductNameResourceId = item.SpecificProductNameResourceId,
                        ProductDetailResourceId = item.ProductDetailResourceId,
                        ProductHintResourceId = item.ProductHintResourceId,
                        Name = item.Name,
                        Price = item.Price,
                        Currency = item.Currency,
                        TarifId = item.TarifId,
                        TarifInfo = item.TarifInfo,
                        ValidityRules = GetNativeValidityDefinitionConstraint(item.ValidityRules),
                        MaxEntitlementCount = item.MaxEntitlementCount,
                        BuyingWithoutEntitlementActivationPossible = item.BuyingWithoutEntitlementActivationPossible,
                        DoNotCreateTicketOnPurchase = item.DoNotCreateTicketOnPurchase,
                        RequestedCredentials = item.RequestedCredentials,
                        ReferenceData = (Models.Shop.EntitlementReference)item.ReferenceData,
                        Relation = GetNativeTariffRelation(item.Relation),
                        ProductParameterSets = GetNativeProductParameterSetCollect(item.ProductParameterSets),
                        Pv = item.Pv,
                        ProductRequest = item.ProductRequest,
                        AdditionalInfo = item.AdditionalInfo,
                        TicketHolder = (Models.Shop.TicketHolder)(object)item.TicketHolder
                    };
                    // Assigned only when the source has a value, so a null leaves whatever the new
                    // Product starts with. The source collection object is passed on as is, not
                    // copied.
                    if (item.RequiredParameters!=null)
                    {
                        productW.RequiredParameters = item.RequiredParameters;
                    }
                    yield return productW;
                }
            }
        }

        /// <summary>
        /// Rebuilds each parameter set in two views: the flat ProductParameter array with every
        /// recognized parameter, and the ProductParameters object whose typed slots hold at most
        /// one parameter of each kind. A null sequence yields nothing. The output is lazy like the
        /// other iterators here.
        /// </summary>
        public static IEnumerable<ProductParameterSet> GetNativeProductParameterSetCollect(IEnumerable<IProductParameterSet> productparametersetM)
        {
            if (productparametersetM != null)
            {
                foreach (var item in productparametersetM)
                {
                    var productparameterset = new ProductParameterSet();
                    // ToArray runs the filter once, so the slot loop below and the stored array
                    // see the same instances. Parameters of unrecognized types are dropped here. A
                    // set whose ProductParameters is null throws at this point, because
                    // GetNativeProductParameterCollect has no null guard.
                    productparameterset.ProductParameter = GetNativeProductParameterCollect(item.ProductParameters).ToArray();
                    productparameterset.ProductParameters = new ProductParameters();
                    // Each slot is filled only while it is still null, so the first parameter of a
                    // kind wins. For example, with two ReductionParameters, the first goes into
                    // the slot and the second appears only in the array. Types are matched exactly
                    // with GetType, so a subclass fills no slot.
                    foreach (var productparameter in productparameterset.ProductParameter)
                    {
                        if (productparameter.GetType() == typeof(BirthDateParameter) && productparameterset.ProductParameters.BirthDateParameter == null)
                        {
                            // Stored as the same instance that is in the array; no copy is made.
                            productparameterset.ProductParameters.BirthDateParameter =  (BirthDateParameter)productparameter; 
                        }
                        else if (productparameter.GetType() == typeof(NewProductParameter.DestinationStationParameter) && productparameterset.ProductParameters.DestinationStationParameter == null)
                        {
                            // The station parameter is rebuilt into the slot's own
                            // DestinationStationParameter type. The slot therefore holds a new
                            // object while the array keeps the original NewProductParameter
                            // instance.
                            productparameterset.ProductParameters.DestinationStationParameter = GetNativeDestinationStationParameter(productparameter as NewProductParameter.DestinationStationParameter);
                        }   
                        // Starts a second if/else chain. A parameter already matched by the
                        // BirthDate or destination branches is tested again here, but exact type
                        // matching means none of these branches can take it.
                        if (productparameter.GetType() == typeof(GattungsParameter) && productparameterset.ProductParameters.GattungsParameter == null)
                        {
                            productparameterset.ProductParameters.GattungsParameter = (GattungsParameter)productparameter;
                        }
                        else if (productparameter.GetType() == typeof(OffentitlementParameter) && productparameterset.ProductParameters.OffentitlementParameter == null)
                        {
                            productparameterset.ProductParameters.OffentitlementParameter = (OffentitlementParameter)productparameter;
                        }
                        else if (productparameter.GetType() == typeof(NewProductParameter.PersonalizationDataParameter) && productparameterset.ProductParameters.PersonalizationDataParameter == null)
                        {
                            // Rebuilt into the slot's PersonalizationDataParameter type like the
                            // station parameters. The array keeps the original instance.
                            productparameterset.ProductParameters.PersonalizationDataParameter = GetNativePersonalizationDataParameter(productparameter as NewProductParameter.PersonalizationDataParameter);
                        }
                        else if (productparameter.GetType() == typeof(PriceLevelParameter) && productparameterset.ProductParameters.PriceLevelParameter == null)
                        {
                            productparameterset.ProductParameters.PriceLevelParameter = (PriceLevelParameter)productparameter;
                        }
                        else if (productparameter.GetType() == typeof(ReductionParameter) && productparameterset.ProductParameters.ReductionParameter == null)
                        {
                            productparameterset.ProductParameters.ReductionParameter = (ReductionParameter)productparameter;
                        }
                        else if (productparameter.GetType() == typeof(ReturnDateParameter) && productparameterset.ProductParameters.ReturnDateParameter == null)
                        {
                            productparameterset.ProductParameters.ReturnDateParameter = (ReturnDateParameter)productparameter;
                        }
                        else if (productparameter.GetType() == typeof(ServiceClassParameter) && productparameterset.ProductParameters.ServiceClassParameter == null)
                        {
                            productparameterset.ProductParameters.ServiceClassParameter = (ServiceClassParameter)productparameter;
                        }
                        else if (productparameter.GetType() == typeof(NewProductParameter.StartStationParameter) && productparameterset.ProductParameters.StartStationParameter == null)
                        {
                            // Same conversion as for the destination station. The slot gets a new
                            // object holding a converted TariffPoint.
                            productparameterset.ProductParameters.StartStationParameter = GetNativeStartStationParameter(productparameter as NewProductParameter.StartStationParameter);
                        }
                        else if (productparameter.GetType() == typeof(TariffClassParameter) && productparameterset.ProductParameters.TariffClassParameter == null)
                        {
                            productparameterset.ProductParameters.TariffClassParameter = (TariffClassParameter)productparameter;
                        }
                        else if (productparameter.GetType() == typeof(TravellerParameter) && productparameterset.ProductParameters.TravellerParameter == null)
                        {
                            // The cast does not copy, so the changes below act on the caller's
                            // parameter object, which the array also holds.
                            var travellerParam = (TravellerParameter)productparameter;
                            // A null Travellers list is replaced by an empty list, so code reading
                            // the slot can enumerate travellers without a null check. The original
                            // parameter is changed too.
                            if (travellerParam.Travellers == null)
                            {
                                travellerParam.Travellers = new List<Traveller>();
                            }
                            productparameterset.ProductParameters.TravellerParameter = travellerParam;
                        }
                        else if (productparameter.GetType() == typeof(TripDateParameter) && productparameterset.ProductParameters.TripDateParameter == null)
                        {
                            // The cast shares the instance, so the date handling below changes the
                            // caller's TripDateParameter as well as the slot's.
                            var tripDateParameter = (TripDateParameter)productparameter;
                            // When purchase in advance is not allowed, the flag is set true only
                            // while SelectedDate is written. It then returns to false, so the
                            // parameter ends with SelectedDate at DateTime.MinValue and the flag
                            // unchanged.
                            if (!tripDateParameter.PurchaseInAdvanceAllowed)
                            {
                                tripDateParameter.PurchaseInAdvanceAllowed = true;
                                tripDateParameter.SelectedDate = DateTime.MinValue;
                                tripDateParameter.PurchaseInAdvanceAllowed = false;
                            }
                            else
                            {
                                // Writes the currently read SelectedDate back through the property
                                // setter; no other field is touched in this branch.
                                tripDateParameter.SelectedDate = tripDateParameter.SelectedDate;
                            }
                            productparameterset.ProductParameters.TripDateParameter = tripDateParameter;
                        }
                        else if (productparameter.GetType() == typeof(ValidityParameter) && productparameterset.ProductParameters.ValidityParameter == null)
                        {
                            productparameterset.ProductParameters.ValidityParameter = (ValidityParameter)productparameter;
                        }
                        else if (productparameter.GetType() == typeof(CurrencyForPayParameter) && productparameterset.ProductParameters.CurrencyForPayParameter == null)
                        {
                            productparameterset.ProductParameters.CurrencyForPayParameter = (CurrencyForPayParameter)productparameter;
                        }
                    }
                    // The set is yielded after all its parameters are placed, so a consumer sees
                    // both views complete.
                    yield return productparameterset;
                }
            }
        }

        /// <summary>
        /// Returns null for null input; otherwise a new parameter of the slot's
        /// StartStationParameter type. The tariff point is converted, and the two resource ids are
        /// copied.
        /// </summary>
        public static StartStationParameter GetNativeStartStationParameter(NewProductParameter.StartStationParameter startstationparameterM)
        {
            if (startstationparameterM != null)
            {
                var startstationparameterW = new StartStationParameter()
                {
                    TariffPoint = GetNativeTariffPoint(startstationparameterM.TariffPoint),
                    TitleResourceId = startstationparameterM.TitleResourceId,
                    DescriptionResourceId = startstationparameterM.DescriptionResourceId,
                };
                return startstationparameterW;
            }
            return null;
        }


        /// <summary>
        /// Mirrors GetNativeStartStationParameter for the destination station: null in gives null
        /// out, and the tariff point is converted.
        /// </summary>
        public static DestinationStationParameter GetNativeDestinationStationParameter(NewProductParameter.DestinationStationParameter destinationstationparameterM)
        {
            if (destinationstationparameterM != null)
            {
                var destinationstationparameterW = new DestinationStationParameter()
                {
                    TariffPoint = GetNativeTariffPoint(destinationstationparameterM.TariffPoint),
                    TitleResourceId = destinationstationparameterM.TitleResourceId,
                    DescriptionResourceId = destinationstationparameterM.DescriptionResourceId,
                };
                return destinationstationparameterW;
            }
            return null;
        }

        /// <summary>
        /// EntitlementReferenceData is cast through object, not copied, so both parameters share
        /// one reference object. A runtime type other than Models.Shop.EntitlementReference throws
        /// InvalidCastException.
        /// </summary>
        public static PersonalizationDataParameter GetNativePersonalizationDataParameter(NewProductParameter.PersonalizationDataParameter parameter)
        {
            if (parameter != null)
            {
                var pdp = new PersonalizationDataParameter()
                {
                    EntitlementReferenceData = (Models.Shop.EntitlementReference)(object)parameter.EntitlementReferenceData,
                    TitleResourceId = parameter.TitleResourceId,
                    DescriptionResourceId = parameter.DescriptionResourceId,
                };
                return pdp;
            }
            return null;
        }

        /// <summary>
        /// Filters a parameter sequence down to fifteen recognized parameter types, matched by
        /// exact runtime type. Each cast returns the same instance, so nothing is copied. An item
        /// of any other type, including a subclass of a listed type, is skipped without notice.
        /// There is no null check, so a null sequence throws NullReferenceException once
        /// enumeration starts.
        /// </summary>
        public static IEnumerable<IProductParameter> GetNativeProductParameterCollect(IEnumerable<IProductParameter> productparameterM)
        {           
                foreach (var item in productparameterM)
                {
                    if (item.GetType() == typeof(BirthDateParameter))
                    {
                        yield return (BirthDateParameter)item ;
                    }
                    else if (item.GetType() == typeof(NewProductParameter.DestinationStationParameter))
                    {
                    yield return (NewProductParameter.DestinationStationParameter)item;
                    }
                    else if (item.GetType() == typeof(GattungsParameter))
                    {
                    yield return (GattungsParameter)item; ;
                    }
                    else if (item.GetType() == typeof(OffentitlementParameter))
                    {
                    yield return (OffentitlementParameter)item; ;
                    }
                    else if (item.GetType() == typeof(NewProductParameter.PersonalizationDataParameter))
                    {
                    yield return (NewProductParameter.PersonalizationDataParameter)item;
                    }
                    else if (item.GetType() == typeof(PriceLevelParameter))
                    {
                    yield return (PriceLevelParameter)item;
                    }
                    else if (item.GetType() == typeof(ReductionParameter))
                    {
                    yield return (ReductionParameter)item;
                    }
                    else if (item.GetType() == typeof(ReturnDateParameter))
                    {
                    yield return (ReturnDateParameter)item; ;
                    }
                    else if (item.GetType() == typeof(ServiceClassParameter))
                    {
                    yield return (ServiceClassParameter)item;
                    }
                    else if (item.GetType() == typeof(NewProductParameter.StartStationParameter))
                    {
                    yield return (NewProductParameter.StartStationParameter)item;
                    }
                    else if (item.GetType() == typeof(TariffClassParameter))
                    {
                    yield return (TariffClassParameter)item;
                    }
                    else if (item.GetType() == typeof(TravellerParameter))
                    {
                    yield return (TravellerParameter)item;
                }
                else if (item.GetType() == typeof(TripDateParameter))
                {
                    yield return (TripDateParameter)item;
                }
                else if (item.GetType() == typeof(ValidityParameter))
                {
                    yield return (ValidityParameter)item;
                }
                else if (item.GetType() == typeof(CurrencyForPayParameter))
                {
                    yield return (CurrencyForPayParameter)item;
                }
            }
            
        }

        /// <summary>
        /// Builds a new Models.Shop.TariffPoint from the concrete TariffPoint. Location is copied
        /// through GetSharpLocation, so the result does not share it with the input.
        /// </summary>
        public static ITariffPoint TariffPointToSharp(TariffPoint tariffpointW)
        {
            if (tariffpointW != null)
            {
                var tariffpointM = new Models.Shop.TariffPoint()
                {
                    Id = tariffpointW.Id,
                    Ifopt = tariffpointW.Ifopt,
                    Name = tariffpointW.Name,
                    Type = tariffpointW.Type,
                    Location = GetSharpLocation(tariffpointW.Location),
                    ZoneId = tariffpointW.ZoneId,
                    ZoneDescription = tariffpointW.ZoneDescription,
                    ZoneShortDescription = tariffpointW.ZoneShortDescription,
                };
                // ModesOfTransport is assigned only when present, so a null leaves the new
                // object's initial value. A non-null collection is shared, not copied.
                if (tariffpointW.ModesOfTransport != null)
                {
                    tariffpointM.ModesOfTransport = tariffpointW.ModesOfTransport;
                }
                return tariffpointM;
            }
            return null;
        }
        /// <summary>
        /// Copies longitude, latitude and radius into a new Location, so later changes to either
        /// object do not affect the other. A null input gives null.
        /// </summary>
        public static Contracts.Tariff.ILocation GetSharpLocation(Models.Shop.Location locationW)
        {
            if (locationW != null)
            {
                var locationM = new Models.Shop.Location()
                {
                    Longitude = locationW.Longitude,
                    Latitude = locationW.Latitude,
                    Radius = locationW.Radius,
                };
                return locationM;
            }
            return null;
        }
        //###########################################################
        //### END Convert Product from Sharp to Native ##############
        //###########################################################

        //###########################################################
        //### BEGIN Convert Order from Sharp to Native ##############
        //###########################################################
        public static IEnumerable<Order> GetNativeOrderCollect(IEnumerable<IOrder> ordersM)
        {
            // Each source order becomes a new Order. Sales is a lazy iterator over the source
            // sales, so sale conversion runs again each time Sales is enumerated. A null input
            // gives an empty sequence.
            if (ordersM != null)
            {
                foreach (var item in ordersM)
                {
                    yield return new Order()
                    {
                        Id = item.Id,
                        TotalPrice = item.TotalPrice,
                        Currency = item.Currency,
                        TimeOfPurchase = item.TimeOfPurchase,
                        PayMethod = (Models.Shop.PayMethod)(object)item.PayMethod,
                        Sales = GetNativeSaleCollect(item.Sales),
                        CancellationState = item.CancellationState
                    };
                }
            }
        }
        /// <summary>
        /// A Sale carries the same product fields as in GetNativeProductCollect, plus refund,
        /// receipt, VAT, entitlement and reservation data. A null input gives an empty sequence.
        /// </summary>
        public static IEnumerable<Sale> GetNativeSaleCollect(IEnumerable<ISale> salesM)
        {
            if (salesM != null)
            {
                foreach (var item in salesM)
                {

                    // Entitlements uses Enumerable.Cast. A null source list throws
                    // ArgumentNullException right here, while an element of another type throws
                    // InvalidCastException only when Entitlements is enumerated. AdditionalInfo is
                    // cast to Dictionary<string, string>, so its runtime type must be exactly that
                    // or derived from it.
                    var saleW = new Sale()
                    {
                        IsRefunded = item.IsRefunded,
                        RefundFor = item.RefundFor,
                        SaleId = item.SaleId,
                        ReceiptReferenceNumber = item.ReceiptReferenceNumber,
                        IsRefund = item.IsRefund,
                        VAT = item.VAT,
                        CancellationState = item.CancellationState,
                        Entitlements = item.Entitlements.Cast<Models.Shop.Entitlement>(),
                        ProductId = item.ProductId,
                        ProductClassId = item.ProductClassId,
                        GroupNameResourceId = item.GroupNameResourceId,
                        ProductNameResourceId = item.ProductNameResourceId,
                        SpecificProductNameResourceId = item.SpecificProductNameResourceId,
                        ProductDetailResourceId = item.ProductDetailResourceId,
                        ProductHintResourceId = item.ProductHintResourceId,
                        Name = item.Name,
                        Price = item.Price,
                        Currency = item.Currency,
                        TarifId = item.TarifId,
                        TarifInfo = item.TarifInfo,
                        ValidityRules = GetNativeValidityDefinitionConstraint(item.ValidityRules),
                        MaxEntitlementCount = item.MaxEntitlementCount,
                        BuyingWithoutEntitlementActivationPossible = item.BuyingWithoutEntitlementActivationPossible,
                        DoNotCreateTicketOnPurchase = item.DoNotCreateTicketOnPurchase,
                        RequestedCredentials = item.RequestedCredentials,
                        ReferenceData = (Models.Shop.EntitlementReference)item.ReferenceData,
                        Relation = GetNativeTariffRelation(item.Relation),
                        ProductParameterSets = GetNativeProductParameterSetCollect(item.ProductParameterSets),
                        Pv = item.Pv,
                        ProductRequest = item.ProductRequest,
                        AdditionalInfo = (Dictionary<string, string>)(object)item.AdditionalInfo,
                        TicketHolder = (Models.Shop.TicketHolder)(object)item.TicketHolder,
                        RedeemUntil = item.RedeemUntil,
                        RefundForSaleId = item.RefundForSaleId,
                        RefundForOrderId = item.RefundForOrderId,
                        ReservationNumber = item.ReservationNumber
                    };
                    // Unlike the product mapping, the parameters are copied into a new array, so
                    // later changes to the source list are not seen. A null leaves the Sale's
                    // initial value.
                    if (item.RequiredParameters != null)
                    {
                        saleW.RequiredParameters = item.RequiredParameters.ToArray();
                    }
                    yield return saleW;
                }
            }
        }
        /// <summary>
        /// Returns null for null input; otherwise a new constraint with the four fields copied. The
        /// time-frame collection is passed by reference.
        /// </summary>
        public static ValidityDefinitionConstraint GetNativeValidityDefinitionConstraint(
            IValidityDefinitionConstraint validitydefinitionconstraintM)
        {
            if (validitydefinitionconstraintM != null)
            {
                var validitydefinitionconstraintW = new ValidityDefinitionConstraint()
                {
                    PermittedPurchaseTimeFrame = validitydefinitionconstraintM.PermittedPurchaseTimeFrame,
                    MaxPurchaseDate = validitydefinitionconstraintM.MaxPurchaseDate,
                    SelectionUnit = validitydefinitionconstraintM.SelectionUnit,
                    MustStartAtTheBeginningOf = validitydefinitionconstraintM.MustStartAtTheBeginningOf
                };
                // A null time-frame list becomes an empty array, so readers of the native
                // constraint can iterate it without a null check.
                // GetSharpValidityDefinitionConstraint does not apply this step in the other
                // direction.
                if (validitydefinitionconstraintW.PermittedPurchaseTimeFrame == null)
                {
                    validitydefinitionconstraintW.PermittedPurchaseTimeFrame = new Models.Shop.TimeFrame[] { };
                }
                return validitydefinitionconstraintW;
            }
            return null;
        }

        /// <summary>
        /// Returns null for null input; otherwise a new Models.Shop.ValidityDefinitionConstraint.
        /// The time-frame array is shared, and a null stays null.
        /// </summary>
        public static IValidityDefinitionConstraint GetSharpValidityDefinitionConstraint(ValidityDefinitionConstraint validitydefinitionconstraintW)
        {
            if (validitydefinitionconstraintW != null)
            {
                var validitydefinitionconstraintM = new Models.Shop.ValidityDefinitionConstraint()
                {
                    PermittedPurchaseTimeFrame = validitydefinitionconstraintW.PermittedPurchaseTimeFrame,
                    MaxPurchaseDate = validitydefinitionconstraintW.MaxPurchaseDate,
                    SelectionUnit = validitydefinitionconstraintW.SelectionUnit,
                    MustStartAtTheBeginningOf = validitydefinitionconstraintW.MustStartAtTheBeginningOf
                };
                return validitydefinitionconstraintM;
            }
            return null;
        }


        //###########################################################
        //### BEGIN Convert TariffRelation from Native to Sharp #####
        //###########################################################
        public static TariffRelation GetNativeTariffRelation(ITariffRelation tariffrelationM)
        {
            // Start and Destination are converted one by one, and a null end stays null. Vias is
            // built eagerly into an array: a null Vias becomes an empty array, and a null element
            // becomes a null entry.
            if (tariffrelationM != null)
            {
                var tariffrelationW = new TariffRelation()
                {
                    Start = GetNativeTariffPoint(tariffrelationM.Start),
                    Destination = GetNativeTariffPoint(tariffrelationM.Destination),
                    Vias = GetNativeTariffPointCollect(tariffrelationM.Vias).ToArray(),
                    TxIdent = tariffrelationM.TxIdent
                };
                return tariffrelationW;
            }
            return null;
        }

        /// <summary>
        /// Start and Destination are converted back, while Vias is assigned as a lazy iterator. A
        /// null Vias array therefore yields an empty sequence, and the points are rebuilt each time
        /// Vias is enumerated.
        /// </summary>
        public static ITariffRelation GetSharpTariffRelation(TariffRelation tariffrelationW)
        {
            if (tariffrelationW != null)
            {
                var tariffrelationM = new Models.Shop.TariffRelation()
                {
                    Start = GetSharpTariffPoint(tariffrelationW.Start),
                    Destination = GetSharpTariffPoint(tariffrelationW.Destination),
                    Vias = GetSharpTariffPointCollect(tariffrelationW.Vias),
                    TxIdent = tariffrelationW.TxIdent
                };
                return tariffrelationM;
            }
            return null;
        }

        public static IEnumerable<TariffPoint> GetNativeTariffPointCollect(IEnumerable<ITariffPoint> tariffPoints)
        {
            // A null input is treated as an empty list. For example, Vias == null yields nothing,
            // and the ToArray in GetNativeTariffRelation then produces a zero-length array.
            foreach (var item in tariffPoints ?? new List<ITariffPoint>())
            {
                // A null element gives a null result from GetNativeTariffPoint, so nulls keep
                // their position in the output.
                yield return GetNativeTariffPoint(item);
            }
        }

        /// <summary>
        /// ModesOfTransport uses ?. so a null stays null; otherwise the elements are cast into a
        /// new array, and an element of another type throws InvalidCastException. Location is a
        /// plain cast that shares the source instance, unlike the copy made in the reverse
        /// direction.
        /// </summary>
        public static TariffPoint GetNativeTariffPoint(ITariffPoint tariffpointM)
        {
            if (tariffpointM != null)
            {
                var tariffpointW = new TariffPoint()
                {
                    Id = tariffpointM.Id,
                    Ifopt = tariffpointM.Ifopt,
                    Name = tariffpointM.Name,
                    Type = tariffpointM.Type,
                    ModesOfTransport = tariffpointM.ModesOfTransport?.Cast<ModeOfTransport>().ToArray(),
                    Location = (Models.Shop.Location)(object)tariffpointM.Location,
                    ZoneId = tariffpointM.ZoneId,
                    ZoneDescription = tariffpointM.ZoneDescription,
                    ZoneShortDescription = tariffpointM.ZoneShortDescription
                };
                return tariffpointW;
            }
            return null;
        }

        /// <summary>
        /// Maps a concrete tariff point back to a new Models.Shop.TariffPoint. Location is copied,
        /// while ModesOfTransport is assigned unconditionally and shared by reference. A null input
        /// gives null.
        /// </summary>
        public static ITariffPoint GetSharpTariffPoint(TariffPoint tariffpointW)
        {
            if (tariffpointW != null)
            {
                var tariffpointM = new Models.Shop.TariffPoint()
                {
                    Id = tariffpointW.Id,
                    Ifopt = tariffpointW.Ifopt,
                    Name = tariffpointW.Name,
                    Type = tariffpointW.Type,
                    ModesOfTransport = tariffpointW.ModesOfTransport,
                    Location = GetSharpLocation(tariffpointW.Location),
                    ZoneId = tariffpointW.ZoneId,
                    ZoneDescription = tariffpointW.ZoneDescription,
                    ZoneShortDescription = tariffpointW.ZoneShortDescription
                };
                return tariffpointM;
            }
            return null;
        }
        /// <summary>
        /// A null array yields an empty sequence. Each element, including a null, goes through
        /// GetSharpTariffPoint, so nulls stay in place.
        /// </summary>
        public static IEnumerable<ITariffPoint> GetSharpTariffPointCollect(TariffPoint[] tariffPoints)
        {
            if (tariffPoints != null)
            {
                foreach (var tariffPoint in tariffPoints)
                {
                    yield return GetSharpTariffPoint(tariffPoint);
                }
            }
        }
        //###########################################################
        //### END Convert TariffRelation from Native to Sharp #######
        //###########################################################

        //###########################################################
        //### BEGIN OrderShoppingCartResult from Sharp to Native ####
        //###########################################################
        public static OrderShoppingCartResult SharpToOrderShoppingCart(IResult<IOrderWrapper, IOrderingError> ordershoppingcartM)
        {
            // Returns null for null input. Success and CommonError are copied, and Content is
            // converted with its nested order and sales. SpecificError is cast through object, so
            // the instance is shared, and a runtime type other than Models.Purchase.OrderingError
            // throws InvalidCastException.
            if (ordershoppingcartM != null)
            {
                var ordershoppingcartW = new OrderShoppingCartResult()
                {
                    Success = ordershoppingcartM.Success,
                    Content = GetNativeOrderWrapper(ordershoppingcartM.Content),
                    CommonError = ordershoppingcartM.CommonError,
                    SpecificError = (Models.Purchase.OrderingError)(object)ordershoppingcartM.SpecificError,
                };
                return ordershoppingcartW;
            }
            return null;
        }
        /// <summary>
        /// Returns null for null input. The order is converted, and the payment link, order number
        /// and pay id are copied unchanged.
        /// </summary>
        public static OrderWrapper GetNativeOrderWrapper(IOrderWrapper orderwrapperM)
        {
            if (orderwrapperM != null)
            {
                var orderwrapperW = new OrderWrapper()
                {
                    Order = GetNativeOrder(orderwrapperM.Order),
                    UrlToPsp = orderwrapperM.UrlToPsp,
                    OrderNumber = orderwrapperM.OrderNumber,
                    PayId = orderwrapperM.PayId,
                };
                return orderwrapperW;
            }
            return null;
        }

        /// <summary>
        /// Single-order form of the mapping in GetNativeOrderCollect, including the cast of
        /// PayMethod and lazy conversion of Sales. A null order gives null.
        /// </summary>
        public static Order GetNativeOrder(IOrder orderM)
        {
            if (orderM != null)
            {
                var orderW = new Order()
                {
                    Id = orderM.Id,
                    TotalPrice = orderM.TotalPrice,
                    Currency = orderM.Currency,
                    TimeOfPurchase = orderM.TimeOfPurchase,
                    PayMethod = (Models.Shop.PayMethod)(object)orderM.PayMethod,
                    Sales = GetNativeSaleCollect(orderM.Sales),
                    CancellationState = orderM.CancellationState
                };
                return orderW;
            }
            return null;
        }

        //###########################################################
        //### END OrderShoppingCartResult from Sharp to Native ######
        //###########################################################
        #region shared methods
        public static IList<IProductParameterSet> GetSharpProductParameterSetCollect(IEnumerable<ProductParameterSet> productparametersetW)
        {
            // Builds the list eagerly, with one new Models.Shop.ProductParameterSet per input set.
            // Only the flat ProductParameter array is read, and the typed ProductParameters slots
            // are ignored. A null input returns an empty list, not null.
            if (productparametersetW != null)
            {
                return productparametersetW.Select<ProductParameterSet, IProductParameterSet>(ppSet => new Models.Shop.ProductParameterSet()
                    {ProductParameters = GetSharpProductParameterCollect(ppSet.ProductParameter)}).ToList();
            }
            return new List<IProductParameterSet>();
        }

        /// <summary>
        /// Keeps the count and order of the input. The station and personalization parameters of
        /// the unqualified types are rebuilt as NewProductParameter instances, and every other
        /// item, recognized or not, is returned as the same instance. A null list throws
        /// ArgumentNullException from Select.
        /// </summary>
        public static IList<IProductParameter> GetSharpProductParameterCollect(IList<IProductParameter> productparameterW)
        {
            return productparameterW.Select(p =>
            {
                if (p.GetType() == typeof(BirthDateParameter))
                {
                    return (BirthDateParameter)p;
                }
                else if (p.GetType() == typeof(DestinationStationParameter))
                {
                    return GetSharpDestinationStationParameter((DestinationStationParameter)p);
                }
                else if (p.GetType() == typeof(GattungsParameter))
                {
                    return (GattungsParameter)p;
                }
                else if (p.GetType() == typeof(OffentitlementParameter))
                {
                    return (OffentitlementParameter)p;
                }
                else if (p.GetType() == typeof(PersonalizationDataParameter))
                {
                    return GetSharpPersonalizationDataParameter((PersonalizationDataParameter)p);
                }
                else if (p.GetType() == typeof(PriceLevelParameter))
                {
                    return (PriceLevelParameter)p;
                }
                else if (p.GetType() == typeof(ReductionParameter))
                {
                    return (ReductionParameter)p;
                }
                else if (p.GetType() == typeof(ReturnDateParameter))
                {
                    return (ReturnDateParameter)p;
                }
                else if (p.GetType() == typeof(ServiceClassParameter))
                {
                    return (ServiceClassParameter)p;
                }
                else if (p.GetType() == typeof(StartStationParameter))
                {
                    return GetSharpStartStationParameter((StartStationParameter)p);
                }
                else if (p.GetType() == typeof(TariffClassParameter))
                {
                    return (TariffClassParameter)p;
                }
                else if (p.GetType() == typeof(TravellerParameter))
                {
                    return (TravellerParameter)p;
                }
                else if (p.GetType() == typeof(TripDateParameter))
                {
                    return (TripDateParameter)p;
                }
                else if (p.GetType() == typeof(ValidityParameter))
                {
                    return (ValidityParameter)p;
                }
                else if (p.GetType() == typeof(CurrencyForPayParameter))
                {
                    return (CurrencyForPayParameter)p;
                }

                // Fallback for types not matched above. This includes parameters that are already
                // NewProductParameter station or personalization types, since the checks are
                // exact, so such items pass through unchanged.
                return p;
            }).ToList();
        }

        /// <summary>
        /// Has no null check: a null argument throws NullReferenceException when its members are
        /// read. A null TariffPoint inside it becomes null through GetSharpTariffPoint.
        /// </summary>
        public static NewProductParameter.StartStationParameter GetSharpStartStationParameter(StartStationParameter startstationparameterW)
        {
            var startstationparameterM = new NewProductParameter.StartStationParameter()
            {
                TariffPoint = GetSharpTariffPoint(startstationparameterW.TariffPoint),
                TitleResourceId = startstationparameterW.TitleResourceId,
                DescriptionResourceId = startstationparameterW.DescriptionResourceId,
            };

            return startstationparameterM;
        }

        /// <summary>
        /// Same shape as GetSharpStartStationParameter: no null check, and the tariff point is
        /// converted back while both resource ids are copied.
        /// </summary>
        public static NewProductParameter.DestinationStationParameter GetSharpDestinationStationParameter(DestinationStationParameter destinationstationparameterW)
        {
            var destinationstationparameterM = new NewProductParameter.DestinationStationParameter()
            {
                TariffPoint = GetSharpTariffPoint(destinationstationparameterW.TariffPoint),
                TitleResourceId = destinationstationparameterW.TitleResourceId,
                DescriptionResourceId = destinationstationparameterW.DescriptionResourceId,
            };

            return destinationstationparameterM;
        }

        /// <summary>
        /// EntitlementReferenceData is assigned directly, so the new parameter shares the reference
        /// object with the input. A null argument throws NullReferenceException.
        /// </summary>
        public static NewProductParameter.PersonalizationDataParameter GetSharpPersonalizationDataParameter(PersonalizationDataParameter personalizationdataparameterW)
        {
            var pdp = new NewProductParameter.PersonalizationDataParameter()
            {
                EntitlementReferenceData = personalizationdataparameterW.EntitlementReferenceData,
                TitleResourceId = personalizationdataparameterW.TitleResourceId,
                DescriptionResourceId = personalizationdataparameterW.DescriptionResourceId,
            };
            return pdp;
        }

        /// <summary>
        /// Copies every address field into a new Models.Account.Address. Input and output are the
        /// same class, so the result is a detached copy returned as IAddress. A null input gives
        /// null.
        /// </summary>
        public static IAddress AddressToSharp(Models.Account.Address addressW)
        {
            if (addressW != null)
            {
                var addressM = new Models.Account.Address()
                {
                    Id = addressW.Id,
                    InvoiceEmail = addressW.InvoiceEmail,
                    AddressType = addressW.AddressType,
                    IsCompanyAddress = addressW.IsCompanyAddress,
                    CompanyName = addressW.CompanyName,
                    Attn = addressW.Attn,
                    Firstname = addressW.Firstname,
                    Lastname = addressW.Lastname,
                    Salutation = addressW.Salutation,
                    Street = addressW.Street,
                    HouseNumber = addressW.HouseNumber,
                    HouseNumberAddition = addressW.HouseNumberAddition,
                    Zip = addressW.Zip,
                    City = addressW.City,
                    CountryCode = addressW.CountryCode,
                    Addition = addressW.Addition
                };
                return addressM;
            }
            return null;
        }
        #endregion
    }
}
