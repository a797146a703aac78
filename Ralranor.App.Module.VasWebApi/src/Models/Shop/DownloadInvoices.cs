/*
 * Models an invoice download job: the request carries a GUID string and order numbers, and the
 * response reports its state, total and completed counts, and the resulting PDF.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class DownloadInvoicesRequestModel
	{
		public string RequestGuid { get; set; }
		public IEnumerable<long> OrderNumbers { get; set; }
	}

	public class DownloadInvoicesResponseModel
	{
		public DownloadInvoicesStates State { get; set; }
		public int TotalInvoices { get; set; }
		public int InvoicesCompleted { get; set; }
		public PdfWebApiModel InvoicesPdf { get; set; }
	}
}
