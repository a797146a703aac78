/*
 * Collects client details as free strings: frontend, browser, operating system and device, each
 * with a version or manufacturer where present, plus a workflow id and parameter.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class EndpointStatistic
	{
		public string Frontend { get; set; }
		public string FrontendVersion { get; set; }
		public string Browser { get; set; }
		public string Browserversion { get; set; }
		public string FrontendOs { get; set; }
		public string FrontendOsVersion { get; set; }
		public string DeviceName { get; set; }
		public string DeviceManufacturer { get; set; }
		public string WorkflowId { get; set; }
		public string WorkflowParameter { get; set; }
	}
}
