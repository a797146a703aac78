using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Database.KeyValueEntries.Enquiry;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.BundleTicket
{
    /// <summary>
    /// Bundle ticket create entitlement request database entry.
    /// </summary>
    public class BundleTicketCreateEntitlementRequestDatabaseEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Gets or sets the tariff point relation.
        /// </summary>
        /// <value>The tariff point relation.</value>
        public TariffPointRelationDatabaseEntry TariffPointRelation { get; set; }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>The order number.</value>
        public long? OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the receipt reference number.
        /// </summary>
        /// <value>The receipt reference number.</value>
        public string ReceiptReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the online ticket.
        /// </summary>
        /// <value>The online ticket.</value>
        public OnlineTicketRequestDatabaseEntry OnlineTicket { get; set; }

        /// <summary>
        /// Gets or sets the departure.
        /// </summary>
        /// <value>The departure.</value>
        public DateTime? Departure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this
        /// <see cref="T:Ralranor.App.Common.Database.KeyValueEntries.Product.BundleTicket.BundleTicketCreateEntitlementRequestDatabaseEntry"/>
        /// use existing sale tariff point start.
        /// </summary>
        /// <value><c>true</c> if use existing sale tariff point start; otherwise, <c>false</c>.</value>
        public bool? UseExistingSaleTariffPointStart { get; set; }

        /// <summary>
        /// Converts to CreateEntitlementRequest.
        /// </summary>
        /// <returns>The create entitlement request.</returns>
        public CreateEntitlementRequestModel ToCreateEntitlementRequest()
        {
            // A request stored without an online ticket or a relation (a flat bundle's sale has
            // none) comes back without it, as FromCreateEntitlementRequest stored it.
            return new CreateEntitlementRequestModel
            {
                Departure = Departure,
                OnlineTicket = OnlineTicket?.ToOnlineTicketRequest(),
                OrderNumber = OrderNumber,
                ReceiptReferenceNumber = ReceiptReferenceNumber,
                TariffPointRelation = TariffPointRelation?.ToTariffPointRelation(),
                UseExistingSaleTariffPointStart = UseExistingSaleTariffPointStart
            };
        }

        /// <summary>
        /// Froms the CreateEntitlementRequest.
        /// </summary>
        /// <returns>The CreateEntitlementRequest.</returns>
        /// <param name="createEntitlementRequest">Create entitlement request.</param>
        public static BundleTicketCreateEntitlementRequestDatabaseEntry FromCreateEntitlementRequest(CreateEntitlementRequestModel createEntitlementRequest)
        {
            // A null request yields a null entry. BundleTicketDatabaseEntry then stores that null
            // as its EntitlementsRequestModel.
            if (createEntitlementRequest == null){ return null;}

            // The nested objects are converted by their own entry types. The nullable scalars
            // (Departure, OrderNumber, UseExistingSaleTariffPointStart) are copied as they are, so
            // null stays null.
            return new BundleTicketCreateEntitlementRequestDatabaseEntry
            {
                Departure = createEntitlementRequest.Departure,
                OnlineTicket = OnlineTicketRequestDatabaseEntry.FromOnlineTicketRequest(createEntitlementRequest.OnlineTicket),
                OrderNumber = createEntitlementRequest.OrderNumber,
                ReceiptReferenceNumber = createEntitlementRequest.ReceiptReferenceNumber,
                TariffPointRelation = TariffPointRelationDatabaseEntry.FromTariffPointRelation(createEntitlementRequest.TariffPointRelation),
                UseExistingSaleTariffPointStart = createEntitlementRequest.UseExistingSaleTariffPointStart
            };
        }
    }
}
