/*
 * Holds a location's identifiers, name, coordinate and type in a form that can be stored, and
 * converts to and from TypedLocation. The type is mapped by paired enum conversions and the
 * coordinate by DatabaseEntryCoordinate.
 */
using System.Collections.Generic;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries
{
    public class TypedLocationDatabaseEntry : IKeyValueDatabaseEntry
    {
        public Dictionary<string, string> Id { get; set; }
        public DatabaseEntryCoordinate Geo { get; set; }
        public DatabaseEntryTypedLocationType Type { get; set; }
        public string Ifopt { get; set; }
        public string Name { get; set; }

        public static TypedLocationDatabaseEntry FromTypedLocation(TypedLocation typedLocation)
        {
            if (typedLocation == null)
            {
                return null;
            }

            return new TypedLocationDatabaseEntry
            {
                Id = typedLocation.Id,
                Name = typedLocation.Name,
                Ifopt = typedLocation.Ifopt,
                Geo = DatabaseEntryCoordinate.FromCoordinate(typedLocation.Geo),
                Type = typedLocation.Type.FromTypedLocationType(),
            };
        }

        public TypedLocation ToTypedLocation()
        {
            return new TypedLocation(Type.ToTypedLocationType())
            {
                Id = Id,
                Geo = Geo?.ToCoordinate(),
                Name = Name,
                Ifopt = Ifopt,
            };
        }
    }
}
