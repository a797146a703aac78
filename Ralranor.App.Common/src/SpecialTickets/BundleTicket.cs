/*
 * Holds one bundle-ticket record for the ISpecialTicket contract: sale and added dates, owning
 * user, product item and entitlement request model, all plain settable properties with no
 * validation.
 */
using System;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.SpecialTickets
{
    public class BundleTicket : ISpecialTicket
    {
        public BundleTicket()
        {
        }
        public BundleTicket(Guid id)
        {
            Id = id;
        }
        public DateTime SaleDate { get; set; }
        public CreateEntitlementRequestModel EntitlementsRequestModel { get; set; }
        public Guid Id { get; set; }
        public string User { get; set; }
        public ProductItem ProductItem { get; set; }
        public DateTime DateAdded { get; set; }
    }
}
