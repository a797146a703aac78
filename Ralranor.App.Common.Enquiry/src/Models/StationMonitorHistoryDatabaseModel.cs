/*
 * Converts a StationMonitorModel to a storable form and back. The station goes through
 * TravelEnquiryTypedLocationDatabaseModel, and RequestParams is carried over as it is.
 */
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Models {
    public class StationMonitorHistoryDatabaseModel {
        /// <summary>
        /// Leaves Station and RequestParams null.
        /// </summary>
        public StationMonitorHistoryDatabaseModel() { }

        /// <summary>
        /// Takes only Station and RequestParams; images, colours and other display values are not
        /// stored.
        /// </summary>
        public StationMonitorHistoryDatabaseModel(StationMonitorModel stationMonitorHistoryModel) {
            Station = new TravelEnquiryTypedLocationDatabaseModel(stationMonitorHistoryModel.Station);
            RequestParams = stationMonitorHistoryModel.RequestParams;
        }

        public TravelEnquiryTypedLocationDatabaseModel Station { get; set; }
        public RequestParams RequestParams { get; set; }

        /// <summary>
        /// Returns null for a null model. Otherwise it rebuilds a TravelPoint from the stored typed
        /// location and leaves all display properties at their defaults.
        /// </summary>
        public static StationMonitorModel GetStationModelHistoryModel(StationMonitorHistoryDatabaseModel model) {
            if (model == null) {
                return null;
            }
            TypedLocation typedLocation = TravelEnquiryTypedLocationDatabaseModel.GetTypedLocationFromModel(model.Station);
            RequestParams requestParams = model.RequestParams;
            var returnObject = new StationMonitorModel {
                Station = new TravelPoint(typedLocation),
                RequestParams = requestParams
            };
            return returnObject;
        }
    }
}
