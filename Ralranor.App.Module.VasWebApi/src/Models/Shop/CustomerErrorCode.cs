namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    /// <summary>
    /// Codes of errors with the code type <see cref="VasWebApiErrorCodeType.Customer"/>: the
    /// placed product is not allowed for the customer (on this line or for this customer group).
    /// </summary>
    public enum CustomerErrorCode
    {
        NotAllowedStationsOnLine = 1,
        CustomerGroupNotAllowed = 2
    }
}
