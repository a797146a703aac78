namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// Member values are implicit (NoError = 0, then ascending), so inserting a member in the
    /// middle renumbers every later error code.
    /// </summary>
    public enum EnquiryError
    {
        /// <summary>
        /// No error
        /// </summary>
        NoError,

        /// <summary>
        /// Internal error of the enquiry server
        /// </summary>
        InternalError,

        /// <summary>
        /// Internal error of a server the enquiry server depends on
        /// </summary>
        InternalError3rdParty,

        /// <summary>
        /// A place or stop was defined more than once in a request
        /// </summary>
        AmbiguousLocationProvided,

        /// <summary>
        /// A feature is supported by a TRIAS backend service, but not by the webservice queried
        /// </summary>
        UnsupportedFeature,

        /// <summary>
        /// A reference was provided that was not valid (in this context)
        /// </summary>
        InvalidReference,

        /// <summary>
        /// HTTP Status 401: You are not authorized to request the service
        /// </summary>
        NotAuthorized,

        /// <summary>
        /// A requested time is too late/early and not in service
        /// </summary>
        TimeOutOfScope,

        /// <summary>
        /// An asynchronous request got inputs or responses that are contradictory
        /// </summary>
        InconsistentRequest,

        /// <summary>
        /// An internal method was called that is not implemented
        /// </summary>
        NotImplemented
    }
}
