/*
 * Wraps a station and the user's location, via the base model, as a search result item with its
 * own UI test automation id.
 */
using Ralranor.Api.Core.Contracts;
using ILocation = Ralranor.App.Core.Contracts.ILocation;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
	public class StationSearchModel : StationModel
	{
		public override string StationItemTestAutomationId {
			get {
				// Joining the shared search-item id and the station's Ident with "_" gives each
				// listed station its own id.
				return Ralranor.App.UITest.Shared.UITestAutomation.TariffPointSelectionSearchView.StationSearchItemTestAutomationId + "_" + Station.Ident;
			}
		}

		public StationSearchModel (Module.Ticketing.Stations.Station station, ILocation userLocation) : base (station, userLocation)
		{
			
		}

		/// <summary>
		/// Only forwards to the constructor.
		/// </summary>
		public static StationSearchModel FromStation(Module.Ticketing.Stations.Station station, ILocation userLocation)
		{
			return new StationSearchModel(station, userLocation);
		}
	}
}
