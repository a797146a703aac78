/*
 * Carries a static file's stream with an optional last-modified time; JSON serialization skips the
 * stream.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace Ralranor.App.Module.VasWebApi.WebApi
{
    public class StaticContentResponse
    {
        [JsonIgnore]
        public Stream Data { get; set; }
        public DateTimeOffset? LastModified { get; set; }
    }
}
