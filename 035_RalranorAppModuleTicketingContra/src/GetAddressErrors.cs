namespace Ralranor.App.Module.Ticketing.Contracts
{
    public enum GetAddressErrors
    {
        /// <summary>
        /// NoError is the zero value, so a default instance reports no error.
        /// </summary>
        NoError,
        InvalidAddressType
    }
}
