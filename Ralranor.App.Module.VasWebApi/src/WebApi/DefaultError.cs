/*
 * Plain settable error record: a numeric code, a message and a log entry number.
 */
namespace Ralranor.App.Module.VasWebApi.WebApi
{
    public class DefaultError
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string LogEntryNumber { get; set; }
    }
}
