using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralranor.App.Module.VasWebApi
{
    /// <summary>
    /// Error body returned by the web service. CodeType is read and written as its enum name, not
    /// its number.
    /// </summary>
    public class VasWebApiError
    {
        public int Code { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public VasWebApiErrorCodeType CodeType { get; set; }

        public string LogEntryNumber { get; set; }

        public string Message { get; set; }

        public string LogId { get; set; }

        public string ThirdPartyErrorCode { get; set; }

        public string ThirdPartyErrorCodeBT { get; set; }

        /// <summary>
        /// LogEntryNumber is left out of this text, and the text starts with a line break so it can
        /// follow a log message.
        /// </summary>
        public override string ToString()
        {
            return $"\nCode                {Code}\n" +
                $"CodeType              {CodeType}\n" +
                $"Message               {Message}\n" +
                $"LogId                 {LogId}\n" +
                $"ThirdPartyErrorCode   {ThirdPartyErrorCode}\n" +
                $"ThirdPartyErrorCodeBT {ThirdPartyErrorCodeBT}\n";
        }
    }

    /// <summary>
    /// Placeholder result type for calls whose reply carries no body.
    /// </summary>
    public class NoContent
    {
    }
}
