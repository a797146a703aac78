// ReSharper disable InconsistentNaming

namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// Further, specific information about the place type
    /// </summary>
    public enum SpecificLocationTypeEnum
    {
        /// <summary>
        /// UnknownOrAll = 0 is the default for an unspecified place type.
        /// </summary>
        UnknownOrAll,

        Platform,

        Bay,

        Floor,

        PlatformTram, 

        Pier
    }
}
