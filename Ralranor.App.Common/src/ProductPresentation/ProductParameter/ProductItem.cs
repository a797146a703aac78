/*
 * Holds one purchasable product for the ticketing screens: its identifiers, display texts, price,
 * entitlement counts and an ordered list of parameter slots. Most display properties go through
 * the base class Get/Set store. Several setters also name the derived properties that depend on
 * them, such as PriceString, EntitlementsLeft and AddToShoppingCartAvailable. Slots are added or
 * updated by type through AddParameter, read back through GetParameter, and checked for
 * completeness by AllParametersSet and AllAutomaticParametersFilled. CreateCopy builds a new
 * instance by a JSON round trip, and Equals with GetHashCode compare items by identifiers, price,
 * entitlements and slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.JsonConverter;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class ProductItem : MonitoredObject
    {
        public string GattungId { get; set; }

        public string PriceLevelId { get; set; }
        public string ProductRefId { get; set; }
        public string TxIdent { get; set; }
        public string TariffId { get; set; }
        public DateTime TariffVersion { get; set; }

        public string Title
        {
            get => Get<string>();
            set => Set(value);
        }

        public string Subtitle
        {
            get => Get<string>();
            set => Set(value);
        }

        public bool IsBundleTicket
        {
            get => Get<bool>();
            // AddToShoppingCartAvailable is computed from this flag and IsStripesTicket, so it is
            // passed as a dependent property and is announced together with this one.
            set => SetAndNotifyMany(value, nameof(IsBundleTicket),
                new[] { nameof(AddToShoppingCartAvailable) });
        }

        public bool IsStripesTicket
        {
            get => Get<bool>();
            set => SetAndNotifyMany(value, nameof(IsStripesTicket),
                new[] { nameof(AddToShoppingCartAvailable) });
        }

        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        public int AmountOfStripesNeededForPurchase
        {
            get => Get<int>();
            set => Set(value);
        }

        /// <summary>
        /// Aufladewert des Produktes
        /// </summary>
        public CreditStockValue CurrentCreditStock
        {
            get => Get<CreditStockValue>();
            set => Set(value);
        }

        /// <summary>
        /// Mögliche Aufladewerte
        /// </summary>
        public List<CreditStockValue> PossibleCreditStock
        {
            get => Get<List<CreditStockValue>>();
            set => Set(value);
        }

        /// <summary>
        /// Produkt wird dem Warenkorb hinzugefügt
        /// </summary>
        public bool AddToShoppingCartAvailable => !IsBundleTicket && !IsStripesTicket;

        /// <summary>
        /// Berechtigung des Tickets
        /// </summary>
        public int Entitlements
        {
            get => Get<int>();
            set => Set(value);
        }

        /// <summary>
        /// EntitlementsLeft is derived from this value and MaxEntitlements, so both setters pass it
        /// as a dependent property.
        /// </summary>
        public int EntitlementsActivated
        {
            get => Get<int>();
            set => SetAndNotifyMany(value, nameof(EntitlementsActivated),
                new[] { nameof(EntitlementsLeft) });
        }

        /// <summary>
        /// EntitlementsLeft is MaxEntitlements minus EntitlementsActivated with no clamping: 5 max
        /// and 2 activated gives 3, and 2 max with 3 activated gives -1.
        /// </summary>
        public int MaxEntitlements
        {
            get => Get<int>();
            set => SetAndNotifyMany(value, nameof(MaxEntitlements),
                new[] { nameof(EntitlementsLeft) });
        }

        /// <summary>
        /// Kontonutzung gültig bis
        /// </summary>
        public DateTime? RedeemUntil { get; set; }

        /// <summary>
        /// Beinhaltet alle Informationen für FixedEntitlement-Tickets
        /// </summary>
        public MultiTripFixedEntity BundleTicketFixedEntity { get; set; }

        /// <summary>
        /// Gibt zurück, wie viele Berechtigungen noch zur Aktivierung verfügbar sind
        /// </summary>
        public int EntitlementsLeft => MaxEntitlements - EntitlementsActivated;

        /// <summary>
        /// Gibt an, ob der Kauf ohne Berechtigungsaktivierung möglich ist 
        /// </summary>
        public bool BuyingWithoutEntitlementActivationPossible { get; set; }

        public string TestAutomationId { get; set; }

        public int MaxNumberPurchase
        {
            get => Get<int>();
            set => Set(value);
        }

        public ITextResource Name { get; set; }

        /// <summary>
        /// This is getter-only and set only in the constructor, so a JSON copy can restore it only
        /// through the constructor parameter smallImage.
        /// </summary>
        public IImage SmallImage { get; }

        public decimal Price
        {
            get => Get<decimal>();
            // PriceString is built from Price, so it is passed as a dependent property.
            set => SetAndNotifyMany(value, nameof(Price), new[] { nameof(PriceString) });
        }

        /// <summary>
        /// The "N" format uses the current culture's separators with its default two decimals,
        /// followed by a non-breaking space and the euro sign; for Price 12.5 under en-US this
        /// gives "12.50 €".
        /// </summary>
        public string PriceString => $"{Price:N}\u00A0€";

        public ITextResource TicketInfo
        {
            get => Get<ITextResource>();
            set => Set(value);
        }

        public bool AlreadyBought
        {
            get => Get<bool>();
            set => Set(value);
        }

        public bool EnoughCreditStockAvailable
        {
            get => Get<bool>();
            set => Set(value);
        }

        public bool CanBeBoughtOrActivated
        {
            get => Get<bool>();
            set => Set(value);
        }

        /// <summary>
        /// The order of this list is the display order, and it is kept by AddParameter through each
        /// slot's Position.
        /// </summary>
        public List<ProductParameterApp> Parameters
        {
            get => Get<List<ProductParameterApp>>();
            // The private setter means callers change the list only through AddParameter and
            // RemoveParameter, which also raise the change notifications.
            private set => Set(value);
        }

        public Relation Relation { get; set; }

        public long? OrderNumber
        {
            get => Get<long?>();
            set => Set(value);
        }

        /// <summary>
        /// productGroupId and smallImage have no other setter, so they are fixed for the lifetime
        /// of the instance.
        /// </summary>
        public ProductItem(
            string productGroupId,
            ITextResource name,
            IImage smallImage)
        {
            ProductGroupId = productGroupId;
            Name = name;
            SmallImage = smallImage;
            // Starts empty, not null, so AddParameter, AllParametersSet and Equals can use
            // Parameters without a null check.
            Parameters = new List<ProductParameterApp>();
            // A new item starts with one entitlement, buyable, and with no order number.
            Entitlements = 1;
            AlreadyBought = false;
            CanBeBoughtOrActivated = true;
            OrderNumber = null;
        }

        /// <summary>
        /// True when every slot reports IsEmpty false; with no slots at all, All returns true.
        /// </summary>
        public bool AllParametersSet => Parameters.All(
            parameter => !parameter.IsEmpty);

        public bool AllAutomaticParametersFilled
        {
            get
            {
                // Collects the slots that are still empty, whatever their type.
                var automaticFilledParameters = Parameters.Where(parameter => parameter.IsEmpty);
                // These are the slot types that may stay empty here because the user fills them
                // in, unlike the ones that are filled automatically.
                var userFillableParameter = new List<ParamOnScreenTypeType>
                {
                    ParamOnScreenTypeType.EvDateValidFrom,
                    ParamOnScreenTypeType.EvDateValidTonow,
                    ParamOnScreenTypeType.EvValidFromNow,
                    ParamOnScreenTypeType.LoyaltyCards
                };

                // True when each empty slot has one of the types listed above, and also when no
                // slot is empty; a single empty PriceLevel slot makes it false.
                if (automaticFilledParameters.All(p => userFillableParameter.Any(
                    userfillablePrameter => userfillablePrameter == p.Type)))
                    return true;
                return false;
            }
        }

        public ProductRelationContainer ProductRelationContainer { get; set; }

        public string ProductGroupId { get; }

        /// <summary>
        /// Builds a new ProductItem by serializing this one to JSON and reading it back, using the
        /// same settings both ways.
        /// </summary>
        public ProductItem CreateCopy(ICoreApp coreApp)
        {
            // TypeNameHandling.All writes the runtime type names so that subclasses of
            // ParameterValueApp, such as ReductionParameter, come back as their own types.
            // ReferenceLoopHandling.Ignore skips references that point back into an object already
            // being written.
            var jsonSerializerSettings = new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            };
            // These converters handle the text-resource and image members; the text converter
            // needs coreApp for that.
            jsonSerializerSettings.Converters.Add(new TextEnumConverter(coreApp));
            jsonSerializerSettings.Converters.Add(new ImageEnumConverter());
            
            // Members marked JsonIgnore, such as the colours on ProductParameterApp, are not
            // written, so the copy receives their initial values again.
            var json = JsonConvert.SerializeObject(this, jsonSerializerSettings);
            //deserialize from json string
            return JsonConvert.DeserializeObject<ProductItem>(json, jsonSerializerSettings);
        }

        /// <summary>
        /// Slots are unique by Type: a new type is inserted at its 1-based Position, and a known
        /// type has its Icon and SelectedValue overwritten with the incoming ones.
        /// </summary>
        public void AddParameter(ProductParameterApp parameter)
        {
            // The lookup is by Type only, so a second slot object of a type already present never
            // enters the list.
            if (Parameters.FirstOrDefault(p => p.Type == parameter.Type) is null)
            {
                // Position is 1-based, so Position 1 inserts at index 0.
                var insertindex = parameter.Position - 1;
                // An index equal to Count still inserts at the end. With two slots present,
                // Position 3 becomes index 2 and is inserted; Position 5 or Position 0 is appended
                // instead.
                if (insertindex >= 0 && Parameters.Count >= insertindex)
                {
                    Parameters.Insert(insertindex, parameter);
                }
                else
                {
                    // Because the index is taken relative to the current count, the final order
                    // depends on the order in which slots are added.
                    Parameters.Add(parameter);
                }
            }
            else
            {
                // Assigning SelectedValue below runs the slot's setter, which moves the change
                // subscription to the new value and lets that value update the slot, for example
                // its IsEmpty flag.
                var param = Parameters.FirstOrDefault(p => p.Type == parameter.Type);
                if (param != null)
                {
                    param.Icon = parameter.Icon;
                    param.SelectedValue = parameter.SelectedValue;
                }
            }

            // Both notifications are raised whether a slot was inserted or updated, because either
            // change can alter AllParametersSet.
            OnManyPropertiesChanged(nameof(Parameters),
                nameof(AllParametersSet));
        }

        public void RemoveParameter(ProductParameterApp parameter)
        {
            // List.Remove takes out the first element it considers equal and does nothing if none
            // matches; the notifications below are raised either way.
            Parameters.Remove(parameter);

            OnManyPropertiesChanged(nameof(Parameters),
                nameof(AllParametersSet));
        }

        /// <summary>
        /// Returns the selected value of the first parameter of the given type, or null when no
        /// such parameter exists.
        /// </summary>
        public ParameterValueApp GetParameter(ParamOnScreenTypeType type)
        {
            // Every named case runs the same lookup as the default branch, so the result depends
            // only on the type. Null comes back when Parameters is null, when no slot has the
            // type, or when the matching slot has no selection.
            switch (type)
            {
                case ParamOnScreenTypeType.Gattung:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.Gattung)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.Loyalty:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.Loyalty)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.Euro:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.Euro)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.VasAdultsPlus:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.VasAdultsPlus)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.VasAdults:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.VasAdults)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.VasBikesPlus:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.VasBikesPlus)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.VasBikes:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.VasBikes)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.PriceLevel:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.PriceLevel)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.ConditionalNoProof:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.ConditionalNoProof)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.BBDCustomer:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.BBDCustomer)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.EvDateValidFrom:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.EvDateValidFrom)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.EvDateValidTonow:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.EvDateValidTonow)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.EvValidFromNow:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.EvValidFromNow)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.LoyaltyCards:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.LoyaltyCards)
                        ?.SelectedValue;
                case ParamOnScreenTypeType.VasGroup:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == ParamOnScreenTypeType.VasGroup)
                        ?.SelectedValue;
                default:
                    return Parameters
                        ?.FirstOrDefault(p =>
                            p.Type == type)
                        ?.SelectedValue;
            }
        }

        /// <summary>
        /// Two items are equal when their slots match pairwise in list order and the listed
        /// identifiers, price, entitlements, name and image match; Title, Subtitle and the
        /// credit-stock values are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ProductItem item)
            {
                bool parameterEqual = true;
                // Checking the count first keeps the indexed loop below within the other item's
                // list.
                if (item.Parameters.Count != Parameters.Count) 
                    return false;
                
                // The loop runs to the end even after a mismatch, and the result is combined in
                // the return below.
                for (int i = 0; i < Parameters.Count; i++)
                {
                    if (!item.Parameters[i].Equals(Parameters[i]))
                        parameterEqual = false;
                }
                
                return parameterEqual &&
                       item.EntitlementsActivated == EntitlementsActivated &&
                       item.MaxEntitlements == MaxEntitlements &&
                       item.BundleTicketFixedEntity == BundleTicketFixedEntity &&
                       item.IsBundleTicket == IsBundleTicket &&
                       item.GattungId == GattungId &&
                       item.Name == Name &&
                       item.Parameters.Count == Parameters.Count &&
                       item.Price == Price &&
                       item.PriceLevelId == PriceLevelId &&
                       item.ProductRefId == ProductRefId &&
                       item.ProductGroupId == ProductGroupId &&
                       item.SmallImage == SmallImage;
            }


            // Objects that are not a ProductItem are left to the base class comparison.
            return base.Equals(obj);
        }

        /// <summary>
        /// Combines most of the fields compared in Equals with the 17/23 multiply-and-add scheme.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Slot contents are left out of the hash because Equals compares them one by one.
                int hash = 17;
                hash = hash * 23 + EntitlementsActivated.GetHashCode();
                hash = hash * 23 + MaxEntitlements.GetHashCode();
                hash = hash * 23 + IsBundleTicket.GetHashCode();
                hash = hash * 23 + BundleTicketFixedEntity.GetHashCode();
                hash = hash * 23 + (GattungId?.GetHashCode() ?? 0);
                hash = hash * 23 + (PriceLevelId?.GetHashCode() ?? 0);
                hash = hash * 23 + (ProductRefId?.GetHashCode() ?? 0);
                hash = hash * 23 + (Name?.GetHashCode() ?? 0);
                // This uses the number of parameters, which equal items always share.
                hash = hash * 23 + Parameters.Count.GetHashCode();
                hash = hash * 23 + Price.GetHashCode();
                hash = hash * 23 + (SmallImage?.GetHashCode() ?? 0);
                hash = hash * 23 + (ProductGroupId?.GetHashCode() ?? 0);

                return hash;
            }
        }
    }
}
