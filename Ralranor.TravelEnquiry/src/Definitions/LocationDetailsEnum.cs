namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// Specifies additional informations (e.g. Postcode, Dispatch Description, ...) (directly connected to AdressLocation, ...)
    /// </summary>
    public enum LocationDetailsEnum
    {
        /// <summary>
        /// Implicit values starting at 0. Append new members at the end to keep the existing
        /// numbers.
        /// </summary>
        Community,
        Street,
        HouseNumber,
        Zip,
        InContextName,
        Description,
        Compact,
        TariffEntityId,
        TariffEntityName
    }
}
