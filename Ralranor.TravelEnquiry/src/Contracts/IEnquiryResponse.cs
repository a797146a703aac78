using System;
using System.Net;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Contracts
{
    /// <summary>
    /// Declared covariant (out T), so, for example, an
    /// IEnquiryResponse&lt;List&lt;TypedLocation&gt;&gt; can be used where
    /// IEnquiryResponse&lt;object&gt; is expected.
    /// </summary>
    public interface IEnquiryResponse<out T>
    {
        /// <summary>
        /// Whether the request was successful or not
        /// </summary>
        bool Success { get; }

        /// <summary>
        /// The result of the web request (internal)
        /// </summary>
        T Response { get; }

        /// <summary>
        /// The HTTP status of the receiving web service (that was called)
        /// </summary>
        HttpStatusCode HttpStatus { get; }

        /// <summary>
        /// Is set if an exception occurred in the adapter (if Success is false)
        /// </summary>
        Exception AdapterException { get; }

        /// <summary>
        /// Is set if an error message is delivered by the adapters backend webservice (if Success is false)
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// Identifies a general/categorized error.
        /// </summary>
        EnquiryError Error { get; }

        /// <summary>
        /// The result of the web request (external - that was read directly from the backend web service)
        /// </summary>
        string NativeResultBase64 { get; }

    }
}
