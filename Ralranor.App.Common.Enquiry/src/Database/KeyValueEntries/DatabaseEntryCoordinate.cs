/*
 * Storage form of a map coordinate: latitude, longitude, an optional radius and an extra-info
 * flag. ToCoordinate and FromCoordinate copy the four values one to one between this type and
 * Coordinate. Only AddInfo is converted, through the enum extension methods.
 */
namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries
{
    using Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums;
    using Ralranor.TravelEnquiry.Models;

    public class DatabaseEntryCoordinate
    {
        public DatabaseEntryLocationAddInfoType AddInfo { get; set; }

        public double? Radius { get; set; }

        public double Longitude { get; set; }

        public double Latitude { get; set; }

        public Coordinate ToCoordinate() =>
            new Coordinate
            {
                AddInfo = AddInfo.ToLocationAddInfoType(),
                Latitude = Latitude,
                Longitude = Longitude,
                Radius = Radius
            };

        /// <summary>
        /// The argument is read without a null check, so it must not be null.
        /// </summary>
        public static DatabaseEntryCoordinate FromCoordinate(Coordinate coordinate) =>
            new DatabaseEntryCoordinate
            {
                AddInfo = coordinate.AddInfo.FromLocationAddInfoType(),
                Latitude = coordinate.Latitude,
                Longitude = coordinate.Longitude,
                Radius = coordinate.Radius
            };
    }
}
