namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// Strict = 0 is the default, as its own comment states.
    /// </summary>
    public enum RequestModeEnum
    {
        /// <summary>
        /// only the desired types of transport will be queried (default)
        /// </summary>
        Strict,

        /// <summary>
        /// results will be returned if they match one of the given types of transport, if multiple types are specified
        /// </summary>
        Flexible,

        /// <summary>
        /// results are filtered to the requested type, ordered by distance and cut to the maximum count
        /// </summary>
        Prefix
    }
}
