using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Ticket shop reached from a connection. ConnectionModel and ViaPoint are settable because
    /// they are assigned after the view model is created. The start, via and destination texts and
    /// images describe that connection, and the via entries are meant to be shown only when
    /// ViaVisibility allows it.
    /// </summary>
    public interface IBaseEnquiryTicketShopViewModel : IBaseTicketShopViewModel
    {
        #region property signatures

        /// <summary>
        /// Gets or sets the connectionModel.
        /// </summary>
        /// <value>The connectionModel.</value>
        ConnectionModel ConnectionModel { get; set; }

        /// <summary>
        /// Gets the destination image.
        /// </summary>
        /// <value>The destination image.</value>
        IImage DestinationImage { get; }

        /// <summary>
        /// Gets the start image.
        /// </summary>
        /// <value>The start image.</value>
        IImage StartImage { get; }

        /// <summary>
        /// Gets the via image.
        /// </summary>
        /// <value>The via image.</value>
        IImage ViaImage { get; }

        /// <summary>
        /// Gets the destination text.
        /// </summary>
        /// <value>The destination text.</value>
        string DestinationText { get; }

        /// <summary>
        /// Gets the start text.
        /// </summary>
        /// <value>The start text.</value>
        string StartText { get; }

        /// <summary>
        /// Gets the via text.
        /// </summary>
        /// <value>The via text.</value>
        string ViaText { get; }

        /// <summary>
        /// Gets the via visibility.
        /// </summary>
        /// <value>The via visibility.</value>
        VisibilityState ViaVisibility { get; }

        /// <summary>
        /// Gets or sets the via point.
        /// </summary>
        /// <value>The via point.</value>
        TravelPoint ViaPoint { get; set; }
        #endregion
    }
}
