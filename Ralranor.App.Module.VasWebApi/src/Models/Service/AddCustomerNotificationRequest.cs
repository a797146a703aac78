/*
 * Wraps a sequence of CustomerNotification items as one request body for adding notifications.
 */
using Ralranor.App.Module.VasWebApi.Models.Information;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Service
{
	public class AddCustomerNotificationRequest
	{
		public IEnumerable<CustomerNotification> NewCustomerNotifications { get; set; }
	}
}
