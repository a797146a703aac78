/*
 * Wallet ticket record stored in the key-value database. It holds layout data, identifiers,
 * validity dates, tariff and station data, entitlement counts, status and payment details. The two
 * constructors differ only in setting layout data and the date added, and a typed Equals compares
 * records field by field.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.TicketingApp
{
    public class WalletItem : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Leaves LayoutData null and DateAdded at DateTime.MinValue until the properties are set.
        /// </summary>
        public WalletItem()
        {
            IsExpired = false;
        }

        public WalletItem(DateTime dateAdded, CommonLayoutData layoutData)
        {
            LayoutData = layoutData;
            IsExpired = false;
            DateAdded = dateAdded;
        }

        public WalletItemType ItemType { get; set; }
        public CommonLayoutData LayoutData { get; set; }
        public string User { get; set; }
        public string Barcode { get; set; }
        public bool IsExpired { get; set; }
        public long OrderNumber { get; set; }
        public string ExternalTicketId { get; set; }
        public string ReceiptReferenceNumber { get; set; }
        public DateTime DateAdded { get; set; }
        /// <summary>
        /// DateUpdated takes part in Equals, so a record given a new update time no longer equals
        /// its earlier copy.
        /// </summary>
        public DateTime DateUpdated { get; set; }
        public DateTime ValidToMax { get; set; }
        public DateTime? RedeemUntil { get; set; }
        public TargetSystem? BoughtInSystem { get; set; }
        public bool IsRefunded { get; set; }
        public bool IsCancelled { get; set; }
        public string PriceLevelId { get; set; }
        public string GattungsId { get; set; }
        public string TariffId { get; set; }
        public DateTime TariffVersion { get; set; }
        public int MaxEntitlements { get; set; }
        public int Entitlement { get; set; }
        public int TravellerCount { get; set; }
        public string StartStationId { get; set; }
        public string StartTariffZoneId { get; set; }
        public string DestStationId { get; set; }
        public string DestTariffZoneId { get; set; }

        public TicketStatus TicketStatus { get; set; }
        public string PayMethodInfo { get; set; }

        public Ticketing.Contracts.GenericPayment.ChargeCardType PayMethodType { get; set; }

        public PayMethodModeEnum PayMethodMode { get; set; }


        /// <summary>
        /// An overload taking WalletItem, not an override of object.Equals, so it is chosen only
        /// when the argument's static type is WalletItem.
        /// </summary>
        public bool Equals(WalletItem walletItem)
        {
            // A missing LayoutData on either side gives false, so an item without layout data
            // equals nothing, not even itself.
            if (walletItem == null || walletItem.LayoutData == null || LayoutData is null)
            { 
                return false;
            }

            // Compares all properties except ItemType. LayoutData uses its own Equals, and strings
            // compare ordinally with two nulls equal. DateTime values compare by ticks, ignoring
            // Kind, and value types go through object.Equals, where two null nullables such as
            // RedeemUntil count as equal. For example, items differing only in ItemType are equal,
            // while items differing only in Barcode are not.
            return
                LayoutData.Equals(walletItem.LayoutData) &&
                string.Equals(User, walletItem.User) &&
                string.Equals(Barcode, walletItem.Barcode) &&
                object.Equals(IsExpired, walletItem.IsExpired) &&
                object.Equals(OrderNumber, walletItem.OrderNumber) &&
                string.Equals(ExternalTicketId, walletItem.ExternalTicketId) &&
                string.Equals(ReceiptReferenceNumber, walletItem.ReceiptReferenceNumber) &&
                DateTime.Equals(DateAdded, walletItem.DateAdded) &&
                DateTime.Equals(DateUpdated, walletItem.DateUpdated) &&
                DateTime.Equals(ValidToMax, walletItem.ValidToMax) &&
                object.Equals(RedeemUntil, walletItem.RedeemUntil) &&
                object.Equals(BoughtInSystem, walletItem.BoughtInSystem) &&
                object.Equals(IsRefunded, walletItem.IsRefunded) &&
                object.Equals(IsCancelled, walletItem.IsCancelled) &&
                string.Equals(PriceLevelId, walletItem.PriceLevelId) &&
                string.Equals(GattungsId, walletItem.GattungsId) &&
                string.Equals(TariffId, walletItem.TariffId) &&
                DateTime.Equals(TariffVersion, walletItem.TariffVersion) &&
                object.Equals(MaxEntitlements, walletItem.MaxEntitlements) &&
                object.Equals(Entitlement, walletItem.Entitlement) &&
                object.Equals(TravellerCount, walletItem.TravellerCount) &&
                string.Equals(StartStationId, walletItem.StartStationId) &&
                string.Equals(StartTariffZoneId, walletItem.StartTariffZoneId) &&
                string.Equals(DestStationId, walletItem.DestStationId) &&
                string.Equals(DestTariffZoneId, walletItem.DestTariffZoneId) &&
                object.Equals(TicketStatus, walletItem.TicketStatus) &&
                string.Equals(PayMethodInfo, walletItem.PayMethodInfo) &&
                object.Equals(PayMethodType, walletItem.PayMethodType) &&
                object.Equals(PayMethodMode, walletItem.PayMethodMode);
        }
    }
}
