namespace Ralranor.App.Common.Enquiry.Contracts.FavouriteService
{
    /// <summary>
    /// Result of an operation of the favourite service.
    /// </summary>
    public enum FavouriteServiceResult
    {
        /// <summary>
        /// Zero marks success, so a default value of this enum reads as Success.
        /// </summary>
        Success = 0,
        AlreadyExists = 1,
        UnknownError = 2
    }
}
