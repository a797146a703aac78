using System;
using Ralranor.App.Module.Ticketing.Contracts.GenericPayment;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.Ticketing
{
	/// <summary>
	/// Wallet item
	/// </summary>
	public class WalletItem
	{
		/// <summary>
		/// default constructor
		/// </summary>
		public WalletItem()
		{
			// Only IsExpired is set here; every other property keeps its default, so DateAdded and
			// ValidToMax start as DateTime.MinValue and LayoutData, Barcode and the ids start as
			// null until a caller fills them.
			this.IsExpired = false;
		}

		/// <summary>
		/// alternative Constructor
		/// </summary>
		public WalletItem(DateTime dateAdded, CommonLayoutData layoutData)
		{
			// The layout data is stored as passed, with no copy and no null check, so a null
			// argument leaves LayoutData null and a shared instance stays shared.
			this.LayoutData = layoutData;
			// A newly built item is never marked expired here; IsExpired only changes when a
			// caller sets it after construction.
			this.IsExpired = false;
			// DateAdded takes the caller's value unchanged, with no conversion between local time
			// and UTC, while DateUpdated, ValidToMax and TariffVersion remain DateTime.MinValue.
			this.DateAdded = dateAdded;
		}

		/// <summary>
		/// Item type (Ticket or Voucher)
		/// </summary>
		public WalletItemType ItemType { get; set; }

		/// <summary>
		/// Layout Data of product
		/// </summary>
		public CommonLayoutData LayoutData { get; set; }

		/// <summary>
		/// username of account only used in pseudonymous mode.
		/// </summary>
		public string User { get; set; }

		/// <summary>
		/// Barcode
		/// </summary>
		public string Barcode { get; set; }

		/// <summary>
		/// flags is wether bought item was expired when bought
		/// </summary>
		public bool IsExpired { get; set; }

		/// <summary>
		/// OrderNumber
		/// </summary>
		public long OrderNumber { get; set; }

		/// <summary>
		/// External ticket Id
		/// </summary>
		public string ExternalTicketId { get; set; }

		/// <summary>
		/// Receipt number as reference
		/// </summary>
		public string ReceiptReferenceNumber { get; set; }

		/// <summary>
		/// Date when added to wallet
		/// </summary>
		public DateTime DateAdded { get; set; }

		/// <summary>
		/// Date time when item was updated
		/// </summary>
		public DateTime DateUpdated { get; set; }

		/// <summary>
		/// Date Time value when the ticket is finally no longer valid.
		/// </summary>
		public DateTime ValidToMax { get; set; }

		/// <summary>
		/// If a ticket is not used at least once, after this time the remaining entitlements will expire
		/// </summary>
		public DateTime? RedeemUntil { get; set; }


		/// <summary>
		/// Target systems which the ticket is bought in
		/// </summary>
		public TargetSystem? BoughtInSystem { get; set; }

		/// <summary>
		/// Indicates whether the ticket has been refunded
		/// </summary>
		public bool IsRefunded { get; set; }

		/// <summary>
		/// Indicates whether the ticket is cancelled
		/// </summary>
		public bool IsCancelled { get; set; }

		/// <summary>
		/// Id of the pricelevel
		/// </summary>
		public string PriceLevelId { get; set; }

		/// <summary>
		/// Id of the product Groupe/Gattung
		/// </summary>
		public string GattungsId { get; set; }

		/// <summary>
		/// Id of the Tariff
		/// </summary>
		public string TariffId { get; set; }

		/// <summary>
		/// Version of the Tariff needed to revalidate
		/// </summary>
		public DateTime TariffVersion { get; set; }

		/// <summary>
		/// number of maximum entitlements on this ticket if it is a button
		/// </summary>
		public int MaxEntitlements { get; set; }

		/// <summary>
		/// Number of remaining entitlements on this ticket (for buttons only)
		/// </summary>
		public int Entitlement { get; set; }

		/// <summary>
		/// Number of travellers
		/// </summary>
		public int TravellerCount { get; set; }

		/// <summary>
		/// Id of Station the ticket/button is needed to check in
		/// </summary>
		public string StartStationId { get; set; }

		/// <summary>
		/// Id of Tarifzone the ticket/button is needed to check in
		/// </summary>
		public string StartTariffZoneId { get; set; }

		/// <summary>
		/// Id of Station the ticket/button is valid until the time ValidToMax
		/// </summary>
		public string DestStationId { get; set; }

		/// <summary>
		/// Id of Tarifzone the ticket/button is valid until the time ValidToMax
		/// </summary>
		public string DestTariffZoneId { get; set; }

		/// <summary>
		/// Status
		/// </summary>
		public TicketStatus TicketStatus { get; set; }

		/// <summary>
		/// MetaInfo on the selected payment method.
		/// Ex. 
		/// If PayMethod is LSV -> the IBAN is here, 
		/// If PayMethod is Card -> Currently not used.
		///  
		/// </summary>
		public string PayMethodInfo { get; set; }

		/// <summary>
		/// Enum representing the payment method type, 
		/// currently only LSV and Card is supported so its either going to be LSV or not.
		///  
		/// </summary>
		public ChargeCardType PayMethodType { get; set; }

		/// <summary>
		/// Flag that telling the mode, Obligatory or Optional.
		/// </summary>
		public PayMethodModeEnum PayMethodMode { get; set; }
	}
}
