namespace Ralranor.App.Core.BaseTypes
{
    using System;

    /// <summary>
    /// Eventargs used for URLSchemeHit Events
    /// </summary>
    public class UrlSchemeHitEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor setting all the fields with their default values
        /// </summary>
        /// <param name="fullResponse">Complete url of browser response.</param>
        /// <param name="fragments">Including fragments of the response.</param>
        /// <param name="query">Including query of the response.</param>
        public UrlSchemeHitEventArgs(string fullResponse, string fragments, string query)
        {
            // This constructor always reports NoError. The strings are stored as given, so null
            // fragments or query can still arrive.
            Fragments = fragments;
            Query = query;
            FullResponse = fullResponse;
            Error = UrlSchemeHitError.NoError;
        }

        /// <summary>
        /// Create eventargs whith error set
        /// </summary>
        /// <param name="error">Error</param>
        public UrlSchemeHitEventArgs(UrlSchemeHitError error)
        {
            // The error constructor uses empty strings rather than null, so Fragments, Query and
            // FullResponse can be read without null checks. Handlers should test Error first.
            Fragments = "";
            Query = "";
            FullResponse = "";
            Error = error;
        }

        /// <summary>
        /// The url's fragments
        /// </summary>
        /// <value>The fragments.</value>
        public string Fragments { get; }

        /// <summary>
        /// The url's query parameters
        /// </summary>
        /// <value>The query.</value>
        public string Query { get; }

        /// <summary>
        /// The complete URL of the response
        /// </summary>
        /// <value>The full response.</value>
        public string FullResponse { get; }

        /// <summary>
        /// The error
        /// </summary>
        /// <value>The error</value>
        public UrlSchemeHitError Error { get; }
    }
}
