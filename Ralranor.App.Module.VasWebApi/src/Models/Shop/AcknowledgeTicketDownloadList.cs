/*
 * Lets a client acknowledge several ticket downloads in one request; each item pairs an external
 * ticket id with a receipt reference number.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class AcknowledgeDownloadRequestModel
	{
		public string ExternalTicketId { get; set; }
		public string ReceiptReferenceNumber { get; set; }
	}
	public class AcknowledgeTicketDownloadListRequest
	{
		public IEnumerable<AcknowledgeDownloadRequestModel> TicketList { get; set; }
	}
}
