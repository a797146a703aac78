namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    /// <summary>
    /// Error codes of the edit-address call. AddressNotFound shares its number with
    /// SignUpWithAddressErrors; the "still referenced" codes follow that list's last number.
    /// </summary>
    public enum EditAddressErrors
    {
        AddressNotFound = 29,
        AddressIsReferencedBySelectedPark = 36,
        AddressIsReferencedByPreviouslyIssuedCustomTickets = 37,
        AddressIsReferencedByCurrentProfileSettings = 38
    }
}
