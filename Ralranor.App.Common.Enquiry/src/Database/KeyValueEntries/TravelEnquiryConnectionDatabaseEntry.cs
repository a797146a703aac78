/*
 * Converts a saved connection between its model form and its stored form. The start, the
 * destination and each intermediate stop go through TypedLocationDatabaseEntry, and the search
 * settings go through RequestParamsDatabaseEntry. Both directions build new lists for the via
 * points and keep a null ViaList as null.
 */
using System.Collections.Generic;
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries
{
    public class TravelEnquiryConnectionDatabaseEntry : IKeyValueDatabaseEntry
    {
        public TypedLocationDatabaseEntry From { get; set; }
        public TypedLocationDatabaseEntry To { get; set; }
        public List<TypedLocationDatabaseEntry> ViaList { get; set; }
        public RequestParamsDatabaseEntry RequestParams { get; set; }

        public TravelEnquirySavedConnectionModel ToConnectionModel()
        {
            return new TravelEnquirySavedConnectionModel
            {
                From = new TravelPoint(From?.ToTypedLocation()),
                To = new TravelPoint(To?.ToTypedLocation()),
                ViaList = ViaList?.Select(v => new TravelPoint(v.ToTypedLocation())).ToList(),
                RequestParams = RequestParams?.ToRequestParams(),
            };
        }

        public static TravelEnquiryConnectionDatabaseEntry FromConnectionModel(TravelEnquirySavedConnectionModel model)
        {
            if (model == null)
            {
                return null;
            }

            return new TravelEnquiryConnectionDatabaseEntry
            {
                From = TypedLocationDatabaseEntry.FromTypedLocation(model.From),
                To = TypedLocationDatabaseEntry.FromTypedLocation(model.To),
                ViaList = model.ViaList?.Select(via => TypedLocationDatabaseEntry.FromTypedLocation(via)).ToList(),
                RequestParams = RequestParamsDatabaseEntry.FromRequestParams(model.RequestParams)
            };
        }
    }
}
