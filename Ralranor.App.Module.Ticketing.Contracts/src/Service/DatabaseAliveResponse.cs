namespace Ralranor.App.Module.Ticketing.Contracts.Service
{
    /// <summary>
    /// Simple response object to report API works
    /// </summary>
    public class DatabaseAliveResponse
    {
        /// <summary>
        /// Errors is one string, not a list, and it may be null.
        /// </summary>
        public bool Ok { get; set; }
        public long AllWsTime { get; set; }
        public string Errors { get; set; }
    }
}
