/*
 * Declares a command that Setup prepares with an item and a VasWebApi pay method, and that exposes
 * a PurchaseResult and a ProductItem as read-only state.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.PurchaseLogic
{
    public interface IPurchaseCommand : ICommand
    {
        PurchaseResult PurchaseResult { get; }

        ProductItem ProductItem { get; }

        /// <summary>
        /// item and paymentData are typed as object, so this interface does not constrain their
        /// shape; every parameter after payMethod is optional, with flags defaulting to false and
        /// references to null.
        /// </summary>
        void Setup(
            object item,
            VasWebApiPayMethod payMethod,
            bool ignoreBadInternetConnection = false,
            object paymentData = null,
            bool isReservation = false,
            bool doNotCreateTicketOnPurchase = false,
            ICommand command = null,
            string alternateCommandText = null);
    }
}
