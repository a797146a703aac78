namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    /// <summary>
    /// Which personal data must be given to personalise an entitlement.
    /// </summary>
    public enum EntitlementReferenceType
    {
        SuitableAccountData,
        NameBirthdateGender,
        NameOnly,
        NameGender,
        NameBirthdate,
        IdentificationMedium,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        PersonReference = 100
    }
}
