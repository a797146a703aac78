/*
 * Wraps a station and its request settings so that a station monitor query can be stored and
 * restored, handing each part to TypedLocationDatabaseEntry and RequestParamsDatabaseEntry.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries
{
    public class StationMonitorModelDatabaseEntry : IKeyValueDatabaseEntry
    {
        public TypedLocationDatabaseEntry Station { get; set; }
        public RequestParamsDatabaseEntry RequestParams { get; set; }

        public StationMonitorModel ToStationMonitorModel()
        {
            // Station is always wrapped in a new TravelPoint, even when the stored entry is null,
            // in which case the constructor receives null. RequestParams, by contrast, is left
            // null.
            return new StationMonitorModel
            {
                Station = new TravelPoint(Station?.ToTypedLocation()),
                RequestParams = RequestParams?.ToRequestParams(),
            };
        }


        public static StationMonitorModelDatabaseEntry FromStationMonitorModel(StationMonitorModel stationMonitorHistoryModel)
        {
            if (stationMonitorHistoryModel == null)
            {
                return null;
            }

            return new StationMonitorModelDatabaseEntry
            {
                Station = TypedLocationDatabaseEntry.FromTypedLocation(stationMonitorHistoryModel.Station),
                RequestParams = RequestParamsDatabaseEntry.FromRequestParams(stationMonitorHistoryModel.RequestParams)
            };
        }
    }
}
