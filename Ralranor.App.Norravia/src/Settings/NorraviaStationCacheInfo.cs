/*
 * Station cache data with three station lists and three single station values, added to the base
 * cache info.
 */
using System.Collections.Generic;

using Ralranor.App.Module.Ticketing.Stations;

namespace Ralranor.App.Norravia.Settings
{
	public class NorraviaStationCacheInfo : StationCacheInfoBase
	{
		public List<string> ListStationA { get; set; }
		public List<string> ListStationB { get; set; }
		public List<string> ListStationC { get; set; }

		public string StationA { get; set; }
		public string StationB { get; set; }
		public string StationC { get; set; }
	}
}
