/*
 * Reports the backend's API version, its backend system type, and whether the backend marks this
 * client as obsolete.
 */
using Ralranor.App.Module.Ticketing.Contracts.Status;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Information
{
	public class BackendStatus : IBackendStatus
	{
		public string ApiVersion { get; set; }
		public bool ClientIsObsolete { get; set; }
		public BackgroundSystemType BackgroundSystemType { get; set; }
	}
}
