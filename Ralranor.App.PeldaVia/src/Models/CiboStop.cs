/*
 * Represents a stop by name and global id, with an optional distance and optional coordinates. The
 * public constructor sets only the name and id, while DoCopy also sets the three nullable values.
 * CheckConsistency checks only Name and GlobalId, so a stop without coordinates still passes.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public class CiboStop
    {
        public CiboStop(string name, string globalId)
        {
            Name = name;
            GlobalId = globalId;
        }

        public double? Distance { get; set; }

        public double? Lat { get; set; }

        public double? Lon { get; set; }

        public string GlobalId { get; set; }

        public string Name { get; set; }

        internal CiboStop() { }

        public static CiboStop DoCopy(string name, string globalId, double? distance, double? lat, double? lon)
        {
            return new CiboStop()
            {
                Name = name, 
                GlobalId = globalId,
                Distance = distance,
                Lat = lat,
                Lon = lon
            };
        }

        public bool CheckConsistency()
        {
            return !string.IsNullOrWhiteSpace(Name) && !string.IsNullOrWhiteSpace(GlobalId);
        }
    }
}
