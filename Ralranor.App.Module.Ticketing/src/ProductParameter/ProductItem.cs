using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing.JsonConverter;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.PurchaseConfiguration;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    /// <summary>
    /// Eine ProductItem stellt im Rahmen des Warenkorbs ein Produkt dar, welches potentiel
    /// gekauft werden soll. Dazu besitzt diese Klasse eine Liste an ProductParamtern, welche
    /// von besonderer Bedeutung in dem Beschaffungsvorgang spielen.
    /// Selektiert der Benutzer ein Produkt im Produktkatalog, dann wird ein Produktparameter generiert.
    /// Welche dieser Parameter benötigt werden und welche fakultativ sind, prüft die Methode AllParametersSet.
    /// </summary>
    public class ProductItem : MonitoredObject
    {
        /// <summary>
        /// Starts with one entitlement, not yet bought, purchasable, and no order number, so a
        /// fresh catalog selection is sorted ahead of numbered tickets in the cart.
        /// </summary>
        public ProductItem(string productGroupId, Enum name, IImage smallImage)
        {
            ProductGroupId = productGroupId;
            Name = name;
            SmallImage = smallImage;
            // Parameters must never be null here; AllParametersSet, AddParameter and Equals
            // dereference it without a check.
            Parameters = new List<ProductParameter>();
            Entitlements = 1;
            AlreadyBought = false;
            CanBeBoughtOrActivated = true;
            OrderNumber = null;
        }

        /// <summary>
        /// Liefert die Id des Produkts, welches im Katalog als entsprechender Eintrag existiert.
        /// </summary>
        public string GattungId { get; set; }

        public string PriceLevelId { get; set; }

        /// <summary>
        /// ProductObjectId (- Ref = Reference)
        /// Ref daher, weil es schon die Produkt id gibt und dies quasi ein Verweis auf diese ist.
        /// Nach Erstellen der Order an den Server schicken.
        /// </summary>
        public string ProductRefId { get; set; }

        /// <summary>
        /// Die TxIdent ist eine vom Server übergebene fortlaufende Nummer bei Abschluss des Kaufvorgangs im KSC.
        /// So kann nach dem Abschluss der Transaktion auf mobile Abbuchung im WLAN mittels der TxIdent validiert werden.
        /// </summary>
        public string TxIdent { get; set; }

        /// <summary>
        /// Die TariffId ist eine vom Server ermittelte Tarifversion bei Abschluss des Kaufvorgangs im KSC.
        /// In Kombination mit der TariffVersion erlaubt der reproduzierbare Nachweis der genutzten Tarifversion.
        /// </summary>
        public string TariffId { get; set; }

        /// <summary>
        /// Die TariffVersion ist eine vom Server übergebene Tarifversion bei Abschluss des Kaufvorgangs im KSC.
        /// In Kombination mit der TariffId erlaubt der reproduzierbare Nachweis der genutzten Tarifversion.
        /// </summary>
        public System.DateTime TariffVersion { get; set; }

        /// <summary>
        /// Ein Titel für das ProductItem, welcher verwendet werden kann
        /// um z.B. Enums lesbarer zu machen oder einfach einen Titel anzuzeigen
        /// </summary>
        public string Title
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Ein Untertitle um das ProductItem näher zu beschreiben
        /// </summary>
        public string Subtitle
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public bool IsBundleTicket
        {
            get { return Get<bool>(); }
            // AddToShoppingCartAvailable is derived from this flag, so bindings to it are notified
            // together with the flag.
            set { SetAndNotifyMany(value, nameof(IsBundleTicket), new[] { nameof(AddToShoppingCartAvailable) }); }
        }

        public bool IsStripesTicket
        {
            get { return Get<bool>(); }
            // Same reason as IsBundleTicket: the derived cart availability must be refreshed
            // whenever this flag changes.
            set { SetAndNotifyMany(value, nameof(IsStripesTicket), new[] { nameof(AddToShoppingCartAvailable) }); }
        }

        public int AmountOfStripesNeededForPurchase
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public CreditStockValue CurrentCreditStock
        {
            get { return Get<CreditStockValue>(); }
            set { Set(value); }
        }

        public List<CreditStockValue> PossibleCreditStock
        {
            get { return Get<List<CreditStockValue>>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Bundle and stripes tickets never go through the normal add-to-cart path; only when both
        /// flags are false is this true.
        /// </summary>
        public bool AddToShoppingCartAvailable => !IsBundleTicket && !IsStripesTicket;

        public int Entitlements
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        public int EntitlementsActivated
        {
            get { return Get<int>(); }
            // EntitlementsLeft depends on this value, so its change is raised as well.
            set { SetAndNotifyMany(value, nameof(EntitlementsActivated), new[] { nameof(EntitlementsLeft) }); }
        }

        public int MaxEntitlements
        {
            get { return Get<int>(); }
            // Changing the maximum also changes EntitlementsLeft, which is notified alongside.
            set { SetAndNotifyMany(value, nameof(MaxEntitlements), new[] { nameof(EntitlementsLeft) }); }
        }

        /// <summary>
        /// BundleTickets haben ihre eigene Gültigkeit.
        /// </summary>
        public DateTime? RedeemUntil { get; set; }

        public MultiTripFixedEntity BundleTicketFixedEntity { get; set; }

        /// <summary>
        /// Not clamped: if more entitlements are activated than the maximum, for example 5 of 3,
        /// this yields -2.
        /// </summary>
        public int EntitlementsLeft => MaxEntitlements - EntitlementsActivated;
        public bool BuyingWithoutEntitlementActivationPossible { get; set; }

        public string TestAutomationId { get; set; }

        public int MaxNumberPurchase
        {
            get { return Get<int>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Liefert die Bezeichnung des Produkts, welches im Katalog als entsprechender
        /// Eintrag existiert.
        /// HINWEIS: Name ist eine String-Ressource, welche aus dem
        /// Katalog kommen soll!
        /// </summary>
        [JsonConverter(typeof(TextEnumConverter))]
        public Enum Name { get; set; }

        /// <summary>
        /// Liefert die Bezeichnung des kleinen Bildes, welches im Katalog als entsprechender
        /// Eintrag existiert.
        /// HINWEIS: SmallImage ist ein Image, welches bereits in der App bekannt und
        /// als entsprechende Ressource in der Mobile vorliegt. Auf diese Ressource
        /// kann nun mittels der ConfigurationResourceId zugegriffen werden.
        /// </summary>
        [JsonConverter(typeof(ImageEnumConverter))]
        public IImage SmallImage { get; }

        /// <summary>
        /// Liefert die Bezeichnung des Preises, welcher im Katalog als entsprechender
        /// Eintrag existiert.
        /// HINWEIS: Wird der Preis aus dem Katalog geliefert, soll das ProductItem bzw.
        /// das zugrundeliegende ProductObject auf read-only gesetzt werden.
        /// </summary>
        public decimal Price
        {
            get { return Get<decimal>(); }
            set { SetAndNotifyMany(value, nameof(Price), new[] { nameof(PriceString) }); }
        }

        /// <summary>
        /// Formats with the current culture and a non-breaking space before the euro sign, so the
        /// amount and symbol never wrap apart; 12.5 becomes "12.50 €" under an en-US culture.
        /// </summary>
        public string PriceString => $"{Price:N}\u00A0€";

        [JsonConverter(typeof(TextEnumConverter))]
        public Enum TicketInfo
        {
            get { return Get<Enum>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gibt an ob das Produkt bereits gekauft wurde. Ist das der Fall, so verhindern wir (optisch) einen erneuten kauf
        /// </summary>
        public bool AlreadyBought
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gibt an, ob die Anzahl an Guthaben-Streifen verfügbar ist, die für den Kauf benötigt wird.
        /// </summary>
        public bool EnoughCreditStockAvailable
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }


        /// <summary>
        /// Gibt an ob das Produkt gekauft oder aktiviert werden kann (Als Stripes)
        /// </summary>
        public bool CanBeBoughtOrActivated
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public List<ProductParameter> Parameters
        {
            get { return Get<List<ProductParameter>>(); }
            private set { Set(value); }
        }

        public Relation Relation { get; set; }

        /// <summary>
        /// Gibt an welche Tickets in welcher Reihenfolge im Warenkorb angezeigt werden sollen.
        /// Tickets ohne OrderNumber werden zuerst in der Reihenfolge 
        /// des Produktkatalogs im Warenkorb angezeigt
        /// </summary>
        public long? OrderNumber
        {
            get { return Get<long?>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Identifiziert die Gruppe/Klassifikation, in welcher das Produkt vorliegt.
        /// </summary>
        public string ProductGroupId { get; }

        /// <summary>
        /// Wird ein Produkt im Produktkatalog selektiert, dann soll das dabei angelegte
        /// ProductItem dazu Auskunft geben können, welche Produktparameter anzugeben sind, damit
        /// der Beschaffungsvorgang durchgeführt werden kann. Dabei unterscheidet sich die Frage nach
        /// einem bloß anzugebenden Parameter (false) und einem Parameter, welcher einen Wert aufweisen
        /// muss (true). Sind alle Produktparameter gesetzt, dann ist der Beschaffung startklar.
        /// </summary>
        public bool AllParametersSet
        {
            // An item without any parameters counts as fully set, because All on an empty sequence
            // is true.
            get { return Parameters.All(parameter => !parameter.IsEmpty); }
        }

        /// <summary>
        /// Prüft ob automatische bzw. geschützte Parameter ausgefüllt werden
        /// </summary>
        public bool AllAutomaticParametersFilled
        {
            // True when every empty parameter is one the user fills in on screen (passenger type,
            // ticket serial number, birth date, ID number); any other empty parameter means
            // automatic filling is incomplete. With no empty parameters this is also true.
            get
            {
                var emptyParameters = Parameters.Where(parameter => parameter.IsEmpty);
                var userFillableParameter = new List<ParamOnScreenTypeType>() { ParamOnScreenTypeType.Reisendenart, ParamOnScreenTypeType.Ticketseriennummer, ParamOnScreenTypeType.Geburtsdatum, ParamOnScreenTypeType.Ausweisnummer };
                if (emptyParameters.All(p => userFillableParameter.Any(userfillablePrameter => userfillablePrameter == p.Type)))
                {
                    return true;
                }
                return false;
            }
        }

        public ProductRelationContainer ProductRelationContainer { get; set; }

        /// <summary>
        /// Wird im WarenkorbService mit AddItem aufgerufen. Und sorgt dafür das der zufallsgenerierte id nicht dupliziert wird.
        /// </summary>
        /// <returns>
        /// Use this method to create a new id for a Object before adding it to the ShoppingCartService <see cref="IShoppingCartService"/>
        /// Since the Id is generated per constructor a simple Clone based on the this object is misleades, since all Clones # would habe all the same id.
        /// Das bedeutet das zu verhindert, dass mehrere identische Tickets in den Warenkorb kommen.
        /// Es ist wichtig diese Methode im PurchaseSheetService aufzurufen wenn das ProductItem in den Warekorb geschoben wird.
        /// Sonst können einzelne Tickets nicht mehr gelöscht werden.
        /// </returns>
        public ProductItem CreateCopy()
        {
            // Round-trips through JSON to get a deep copy. TypeNameHandling.All keeps the concrete
            // runtime types of parameters and values, and ignoring reference loops keeps
            // serialization from failing on back references.
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };
            // Only what the serializer writes is copied: Name and SmallImage go through their
            // resource-name converters, and get-only members are restored only through the
            // constructor.
            var tempSerilaziedProductItem = JsonConvert.SerializeObject(this, jsonSerializerSettings);
            var tmpItem =
                JsonConvert.DeserializeObject<ProductItem>(tempSerilaziedProductItem, jsonSerializerSettings);
            return tmpItem;
        }

        /// <summary>
        /// Fügt einen Parameter hinzu. Wenn ein anderer Parameter desselben
        /// Typs schon existiert, werden dessen Icon und ausgewählter Wert
        /// mit denen des neuen Parameters überschrieben.
        /// </summary>
        public void AddParameter(ProductParameter parameter)
        {
            // At most one parameter per Type is kept; a second one with the same Type updates the
            // existing entry in place instead of being added.
            if (Parameters.FirstOrDefault(p => p.Type == parameter.Type) == null)
            {
                Parameters.Add(parameter);
                // AllParametersSet is computed, so it has to be raised explicitly whenever the
                // list or a value in it changes.
                OnManyPropertiesChanged(new[] { nameof(Parameters), nameof(AllParametersSet) });
            }
            else
            {
                // Only Icon and SelectedValue are taken over; the existing parameter object and
                // its other state stay as they are.
                var param = Parameters.FirstOrDefault(p => p.Type == parameter.Type);
                if (param != null)
                {
                    param.Icon = parameter.Icon;
                    param.SelectedValue = parameter.SelectedValue;
                    OnManyPropertiesChanged(new[] { nameof(Parameters), nameof(AllParametersSet) });
                }
            }
        }

        public void RemoveParameter(ProductParameter parameter)
        {
            // Removal uses the parameter's Equals; notifications are raised even if nothing was
            // removed.
            Parameters.Remove(parameter);
            OnManyPropertiesChanged(new[] { nameof(Parameters), nameof(AllParametersSet) });
        }

        public ParameterValue GetParameter(ParamOnScreenTypeType type)
        {
            switch (type)
            {
                case ParamOnScreenTypeType.Gültigkeit:
                    // Each case casts SelectedValue to the type expected for that parameter kind;
                    // a missing parameter or a value of another type yields null.
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Gültigkeit)?.SelectedValue as ValidityParameter;
                case ParamOnScreenTypeType.Preisstufe:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Preisstufe)?.SelectedValue as PriceLevelParameter;
                case ParamOnScreenTypeType.Tarifklasse:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Tarifklasse)?.SelectedValue as TariffClassParameter;
                case ParamOnScreenTypeType.AbgangsOrt:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.AbgangsOrt)?.SelectedValue as StartParameter;
                case ParamOnScreenTypeType.BestimmungsOrt:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.BestimmungsOrt)?.SelectedValue as DestParameter;
                case ParamOnScreenTypeType.Begindatum:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Begindatum)?.SelectedValue as BeginParameter;
                case ParamOnScreenTypeType.Startdatum:
                    // Startdatum is returned uncast, so any ParameterValue stored for it is passed
                    // through.
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Startdatum)?.SelectedValue;
                case ParamOnScreenTypeType.Geburtsdatum:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Geburtsdatum)?.SelectedValue as BirthDateParameter;
                case ParamOnScreenTypeType.Ausweisnummer:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Ausweisnummer)?.SelectedValue as IdentificationParameter;
                case ParamOnScreenTypeType.Reisendenart:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Reisendenart)?.SelectedValue as PassengerParameter;
                case ParamOnScreenTypeType.Fahrzeugklasse:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Fahrzeugklasse)?.SelectedValue as GattungsParameter;
                case ParamOnScreenTypeType.Servicementalität:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Servicementalität)?.SelectedValue as ServiceClassParameter;
                case ParamOnScreenTypeType.Rücksatz:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Rücksatz)?.SelectedValue as ReductionParameter;
                case ParamOnScreenTypeType.Rückwärtsdatum:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Rückwärtsdatum)?.SelectedValue as ReturnDateParameter;
                case ParamOnScreenTypeType.Ticketseriennummer:
                    return Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.Ticketseriennummer)?.SelectedValue as Ticketing.ProductParameter.TicketHolder.TicketHolderParameter;
            }
            // Reached only for parameter types not listed in the switch; a missing parameter of a
            // listed type returns null instead.
            throw new ArgumentOutOfRangeException(nameof(type), type, @"Parameter existiert nicht");
        }

        public override bool Equals(object obj)
        {
            if (obj is ProductItem productItem)
            {
                var isEqual = true;
                // Parameters are compared pairwise by position, so the same parameters in another
                // order make two items unequal.
                if (productItem.Parameters.Count != Parameters.Count)
                {
                    return false;
                }

                for (var i = 0; i < Parameters.Count; i++)
                {
                    if (!productItem.Parameters[i].Equals(Parameters[i]))
                    {
                        isEqual = false;
                    }
                }

                // Name is compared by value, SmallImage with == on its static type, which is
                // reference equality for the interface type.
                return isEqual
                    && productItem.EntitlementsActivated == EntitlementsActivated
                    && productItem.MaxEntitlements == MaxEntitlements
                    && productItem.BundleTicketFixedEntity == BundleTicketFixedEntity
                    && productItem.IsBundleTicket == IsBundleTicket
                    && productItem.GattungId == GattungId
                    && object.Equals(productItem.Name, Name)
                    && productItem.Parameters.Count == Parameters.Count
                    && productItem.Price == Price
                    && productItem.PriceLevelId == PriceLevelId
                    && productItem.ProductRefId == ProductRefId
                    && productItem.ProductGroupId == ProductGroupId
                    && productItem.SmallImage == SmallImage;
            }
            // Non-ProductItem objects fall back to base equality.
            return base.Equals(obj);
        }

        /// <summary>
        /// Hashes the same fields that Equals compares. Every reference field is dereferenced, so a
        /// null GattungId, PriceLevelId, ProductRefId, Name or SmallImage throws here. Parameters
        /// contributes only its count.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the 17/23 multiply-and-add wrap on overflow instead of throwing.
            unchecked
            {
                var result = 17;

                result = (result * 23) + EntitlementsActivated.GetHashCode();
                result = (result * 23) + MaxEntitlements.GetHashCode();
                result = (result * 23) + IsBundleTicket.GetHashCode();
                result = (result * 23) + BundleTicketFixedEntity.GetHashCode();
                result = (result * 23) + GattungId.GetHashCode();
                result = (result * 23) + PriceLevelId.GetHashCode();
                result = (result * 23) + ProductRefId.GetHashCode();
                result = (result * 23) + Name.GetHashCode();
                result = (result * 23) + Parameters.Count.GetHashCode();
                result = (result * 23) + Price.GetHashCode();
                result = (result * 23) + SmallImage.GetHashCode();
                result = (result * 23) + ProductGroupId.GetHashCode();

                return result;
            }
        }
    }
}
