/*
 * Wraps an enquiry result of type T with its HTTP status, error code, message and any adapter
 * exception. It can be built directly, also by Newtonsoft.Json, or from a raw string response
 * whose status fields are copied over. Raw native text is kept privately and exposed only
 * Base64-encoded.
 */
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using System;
using System.Net;
using Ralranor.TravelEnquiry.Helper;

namespace Ralranor.TravelEnquiry.Response
{
    public class EnquiryResponse<T> : IEnquiryResponse<T>
    {
        [JsonConstructor]
        public EnquiryResponse(T response, HttpStatusCode httpStatus = HttpStatusCode.OK,
            EnquiryError error = EnquiryError.NoError, string errorMessage = "",
            Exception adapterException = null, string plainNativeResult = null)
        {
            Response = response;
            ErrorMessage = errorMessage;
            HttpStatus = httpStatus;
            AdapterException = adapterException;
            Error = error;
            _plainNativeResult = plainNativeResult;
        }

        /// <summary>
        /// Raw native text; it is serialized only as NativeResultBase64.
        /// </summary>
        private string _plainNativeResult { get; set; }
        
        /// <summary>
        /// Copies the status fields from rawResponse, which must not be null, but keeps no native
        /// text, so NativeResultBase64 is null.
        /// </summary>
        public EnquiryResponse(T response, EnquiryResponse<string> rawResponse)
        {
            Response = response;
            ErrorMessage = rawResponse.ErrorMessage;
            HttpStatus = rawResponse.HttpStatus;
            AdapterException = rawResponse.AdapterException;
            Error = rawResponse.Error;
            _plainNativeResult = null;
        }

        [JsonProperty]
        public System.Exception AdapterException { get; }

        [JsonProperty]
        public string ErrorMessage { get; }

        [JsonProperty]
        public HttpStatusCode HttpStatus { get; }

        [JsonProperty]
        public T Response { get; }

        [JsonProperty]
        public EnquiryError Error { get; }

        /// <summary>
        /// Null when no native text is held, so empty input yields null rather than an empty
        /// string.
        /// </summary>
        [JsonProperty]
        public string NativeResultBase64 => string.IsNullOrEmpty(_plainNativeResult)
            ? null : TravelEnquiryHelper.Base64Encode(_plainNativeResult);

        /// <summary>
        /// Write-only, so it can take raw text, for example during deserialization, but is never
        /// read back out directly.
        /// </summary>
        [JsonProperty]
        public string PlainNativeResult { set => _plainNativeResult = value; }

        /// <summary>
        /// All five checks must pass: an OK status with a non-empty ErrorMessage, or with a null
        /// Response, still counts as failure.
        /// </summary>
        public bool Success => HttpStatus.Equals(HttpStatusCode.OK) && string.IsNullOrEmpty(ErrorMessage) &&
                               (AdapterException == null) && (Error == EnquiryError.NoError) && (Response != null);

        ///////////////////////////////////////////////////////////////////
        /// Debug info: not serialized!
        [JsonIgnore]
        public string PostRequest { get; set; }

        [JsonIgnore]
        public string StringResponse { get; set; }

    }
}
