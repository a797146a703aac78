using Newtonsoft.Json;
using System;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Helper class to define, what logstatements should be written
    /// or send to event.
    /// </summary>
    public class LoggingConfig
    {
        /// <summary>
        /// Each level adds one bit and includes all lower bits, so Verbose (0x1F) contains Debug
        /// (0x0F), Error (0x07), Fatal (0x03) and SelectedInfoOnly (0x01). A bitwise test against a
        /// level therefore also matches the lower levels.
        /// </summary>
        public const int SelectedInfoOnly = 0x0001;
        public const int Fatal = 0x0002 + 0x0001;
        public const int Error = 0x0004 + Fatal;
        public const int Debug = 0x0008 + Error;
        public const int Verbose = 0x0010 + Debug;

        /// <summary>
        /// Json.NET uses this constructor, so defaults apply to any field missing from the JSON.
        /// IncludeRequestDuration is not set here and stays false.
        /// </summary>
        [JsonConstructor]
        public LoggingConfig()
        {
            IncludeNativeCommunication = false;
            // Zero matches no level bit, so nothing is selected by default.
            LogLevel = 0;
            IncludeTravelEnquiryObjects = false;
            IncludeWebApiObjects = false;
            IncludeWebServiceObjects = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to include native communication to log.
        /// This values should only be true, if a webservice was queried.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include native communication]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeNativeCommunication { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include travel enquiry objetcs in log.
        /// For integrators this value should normally be false.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include travel enquiry objetcs]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeTravelEnquiryObjects { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [include web API objects].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include web API objects]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeWebApiObjects { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [include web service objects].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include web service objects]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeWebServiceObjects { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include the request duration into the log.
        /// Nomally this value should be true
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include the request duration]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeRequestDuration { get; set; }

        /// <summary>
        /// Gets or sets the log level.
        /// </summary>
        /// <value>
        /// The log level.
        /// </value>
        public int LogLevel { get; set; }

        /// <summary>
        /// Gets or sets the optional log function
        /// </summary>
        /// <value>
        /// The log function.
        /// </value>
        [JsonIgnore]
        public Action<string> LogFunction { get; set; }
    }
}
