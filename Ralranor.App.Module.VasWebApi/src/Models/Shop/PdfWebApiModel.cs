/*
 * Holds raw PDF bytes for invoices together with the file name to offer.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class PdfWebApiModel
	{
		public byte[] Invoices { get; set; }
		public string FileName { get; set; }
	}
}
