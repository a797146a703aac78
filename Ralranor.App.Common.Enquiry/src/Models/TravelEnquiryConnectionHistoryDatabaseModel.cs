/*
 * Storage shape of a saved connection. The constructor converts the from, to and via points of a
 * saved-connection model into typed-location storage models. GetTravelEnquiryHistoryModel goes the
 * other way, turning each stored location back into a typed location and wrapping it in a
 * TravelPoint. RequestParams is assigned as is in both directions.
 */
namespace Ralranor.App.Common.Enquiry.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralranor.TravelEnquiry.Models;

    public class TravelEnquiryConnectionHistoryDatabaseModel
    {
        public TravelEnquiryConnectionHistoryDatabaseModel()
        {
        }

        public TravelEnquiryConnectionHistoryDatabaseModel(TravelEnquirySavedConnectionModel connectionHistoryModel)
        {
            From = new TravelEnquiryTypedLocationDatabaseModel(connectionHistoryModel.From);
            To = new TravelEnquiryTypedLocationDatabaseModel(connectionHistoryModel.To);
            // ViaList must not be null here; an empty list yields an empty stored list.
            ViaList = connectionHistoryModel.ViaList.Select(v => new TravelEnquiryTypedLocationDatabaseModel(v)).ToList();
            RequestParams = connectionHistoryModel.RequestParams;
        }

        public TravelEnquiryTypedLocationDatabaseModel From { get; set; }

        public TravelEnquiryTypedLocationDatabaseModel To { get; set; }

        public List<TravelEnquiryTypedLocationDatabaseModel> ViaList { get; set; }

        public RequestParams RequestParams { get; set; }

        public static TravelEnquirySavedConnectionModel GetTravelEnquiryHistoryModel(
            TravelEnquiryConnectionHistoryDatabaseModel model)
        {
            // A null model gives null, but a present model still needs a non-null ViaList; a null
            // From or To becomes a null typed location before it is wrapped.
            if (model == null)
            {
                return null;
            }

            var from = TravelEnquiryTypedLocationDatabaseModel.GetTypedLocationFromModel(model.From);
            var to = TravelEnquiryTypedLocationDatabaseModel.GetTypedLocationFromModel(model.To);
            var viaList = model.ViaList.Select(TravelEnquiryTypedLocationDatabaseModel.GetTypedLocationFromModel).ToList();
            var requestParams = model.RequestParams;

            var connectionHistoryModel = new TravelEnquirySavedConnectionModel
            {
                From = new TravelPoint(from),
                To = new TravelPoint(to),
                ViaList = viaList.Select(v => new TravelPoint(v)).ToList(),
                RequestParams = requestParams
            };

            return connectionHistoryModel;
        }
    }
}
