/*
 * Options read once by the WebApiAccess constructor, which copies them, so changing them later
 * leaves an existing instance unaffected.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace Ralranor.App.Module.VasWebApi.WebApi
{
    public class WebApiAccessConfig
    {
        public const string HEADER_CLIENT_ID = "CLIENT_ID";
        public const string HEADER_CLIENT_VERSION = "CLIENT_VERSION";
        public const string HEADER_CLIENT_LANGUAGE = "CLIENT_LANGUAGE";

        public bool IsDebug { get; set; }
        public bool LoggingEnabled { get; set; }
        /// <summary>
        /// Defaults to true, so the UTF-8 byte order mark precedes request bodies unless turned
        /// off.
        /// </summary>
        public bool WriteBOMHeader { get; set; } = true;
        public Func<HttpClient> HttpClientProvider { get; set; }
        public IDictionary<string, string> CustomHeaders { get; set; }
        public IList<JsonConverter> CustomConverters { get; set; }

    }
}
