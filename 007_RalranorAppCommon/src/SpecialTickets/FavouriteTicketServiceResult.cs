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
        UnknownError
    }
}
