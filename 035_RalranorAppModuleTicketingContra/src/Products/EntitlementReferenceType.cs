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
        IdentificationMedium
    }
}
