/*
 * Identifies one order by customer email and order number so its invoice can be sent.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Service
{
	public class ServiceSendInvoiceRequestModel
	{
		public string CustomerEmail { get; set; }
		public long OrderNumber { get; set; }
	}
}
