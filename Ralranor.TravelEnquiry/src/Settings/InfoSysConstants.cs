/*
 * Shared compile-time constants; being const, their values are copied into each assembly that uses
 * them when it is compiled.
 */
namespace Ralranor.TravelEnquiry.Settings
{
    public class InfoSysConstants
    {
        public const int DefaultMaxInterchanges = 3;

        public const string MimeTypeApplicationJson = "application/json";
        public const string MimeTypeTextXml = "text/xml";
        public const string MimeTypeApplicationXml = "application/xml";

        public const string SystemDefaultLanguage = "de";
        public const string DefaultNamespace = "Default";
        public const string Ifopt = "IFOPT";
    }
}
