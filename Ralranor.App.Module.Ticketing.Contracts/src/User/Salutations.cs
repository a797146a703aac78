namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Describes the salutation to be used within formal informations for the user (email, etc.)
    /// </summary>
    public enum Salutations
    {
        /// <summary>
        /// Zero means the salutation is unknown.
        /// </summary>
        Unknown,
        Sir,
        Madam,
        Family,
        School,
        Company,
    }
}
