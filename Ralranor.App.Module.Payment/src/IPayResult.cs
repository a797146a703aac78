using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.Payment
{
    /// <summary>
    /// Outcome of a pay or reserve call. On failure, Order and OnlineTicket are empty and the error
    /// fields describe why.
    /// </summary>
    public interface IPayResult
    {
        /// <summary>
        /// Indicates if the payment was successful.
        /// </summary>
        bool Success { get; }

        /// <summary>
        /// The PSP Error code. Not I18N.
        /// </summary>
        string PspErrorCode { get; }

        /// <summary>
        /// The error message. Not I18N.
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// The error message that can be displayed to the user.
        /// </summary>
        ITextResource ErrorMessageCode { get; }

        /// <summary>
        /// Error code.
        /// </summary>
        PayError Error { get; }

        /// <summary>
        /// If Success is true, this contains the Order.
        /// </summary>
        Order Order { get; }

        /// <summary>
        /// If Success is true, this contains the OnlineTicket.
        /// </summary>
        OnlineTicketRequest OnlineTicket { get; }

        /// <summary>
        /// If an Exception occurs, it will be returned in this property.
        /// </summary>
        System.Exception Exception { get; }

        /// <summary>
        /// If Error is <see cref="PayError.SaveOrderWhilePayingError" />,
        /// this property contains the BrainTree error code that occurs during the payment.
        /// </summary>
        string BrainTreeErrorCode { get; }

    }
}
