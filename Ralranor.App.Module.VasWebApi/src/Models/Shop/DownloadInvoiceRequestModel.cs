/*
 * Lists the order numbers whose invoices are requested for download.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class DownloadInvoiceRequestModel
	{
		public IEnumerable<long> OrderNumbers { get; set; }
	}
}
