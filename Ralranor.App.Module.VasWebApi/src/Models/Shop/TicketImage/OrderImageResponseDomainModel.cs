/*
 * Builds a tree of ticket images in which an order holds sales and each sale holds online tickets,
 * each with a layouted image string, an error flag and an external ticket id.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Shop.TicketImage
{
	public class OnlineTicketImageResponseDomainModel
	{
		public string LayoutedImage { get; set; }
		public bool Error { get; set; }

		public string ExternalTicketId { get; set; }
	}

	public class OrderImageResponseDomainModel
	{
		/// <summary>
		/// Both constructors start their collections as empty lists, so a fresh object has no null
		/// Sales or OnlineTickets unless a caller assigns null.
		/// </summary>
		public OrderImageResponseDomainModel()
		{
			Sales = new List<SaleImageResponseDomainModel>();
		}
		public long OrderNumber { get; set; }
		public IEnumerable<SaleImageResponseDomainModel> Sales { get; set; }
	}

	public class SaleImageResponseDomainModel
	{
		public SaleImageResponseDomainModel()
		{
			OnlineTickets = new List<OnlineTicketImageResponseDomainModel>();
		}
		public string SaleIdentifier { get; set; }
		public IEnumerable<OnlineTicketImageResponseDomainModel> OnlineTickets { get; set; }
	}
}
