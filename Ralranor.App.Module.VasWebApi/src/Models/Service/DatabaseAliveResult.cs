/*
 * Reports a database liveness result as two boolean flags, Ok and AllWsTime.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Service
{
	public class DatabaseAliveResult
	{
		public bool Ok { get; set; }
		public bool AllWsTime { get; set; }
	}
}
