namespace Ralranor.App.Common.SpecialTickets
{
    /// <summary>
    /// Enum of supported results by bundle ticket service methods.
    /// </summary>
    public enum FavouriteTicketServiceResult
    {
        /// <summary>
        /// Success is the default value 0 of the enum.
        /// </summary>
        Success,
        AlreadyExists,
        UnknownError,
        // Name the favourite ticket service uses for a failed write.
        ErrorSavingInDb,
        // Name the favourites screen (ViewModels) uses; alias of Success.
        Ok = Success,
        // Name the favourite ticket service uses for Success.
        Successfull = Success
    }
}
