/*
 * Storage shape of a typed location: id map, coordinate, type, Ifopt value and name. One
 * constructor copies these from a TypedLocation. GetTypedLocationFromModel rebuilds one, passing
 * the type through the TypedLocation constructor and returning null for a null model.
 */
namespace Ralranor.App.Common.Enquiry.Models
{
    using System.Collections.Generic;
    using Ralranor.TravelEnquiry.Definitions;
    using Ralranor.TravelEnquiry.Models;

    public class TravelEnquiryTypedLocationDatabaseModel
    {
        public TravelEnquiryTypedLocationDatabaseModel()
        {
        }

        public TravelEnquiryTypedLocationDatabaseModel(TypedLocation locationToSave)
        {
            // The source must not be null; Id is assigned, not cloned, so this model and the
            // source share the same dictionary.
            Id = locationToSave.Id;
            Name = locationToSave.Name;
            Ifopt = locationToSave.Ifopt;
            Geo = locationToSave.Geo;
            Type = locationToSave.Type;
        }

        public Dictionary<string, string> Id { get; set; }

        public Coordinate Geo { get; set; }

        public TypedLocationTypeEnum Type { get; set; }

        public string Ifopt { get; set; }

        public string Name { get; set; }

        public static TypedLocation GetTypedLocationFromModel(TravelEnquiryTypedLocationDatabaseModel model)
        {
            if (model != null)
            {
                return new TypedLocation(model.Type)
                {
                    Id = model.Id,
                    Geo = model.Geo,
                    Name = model.Name,
                    Ifopt = model.Ifopt
                };
            }

            return null;
        }
    }
}
