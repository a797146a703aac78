/*
 * One shared format: T and Z are emitted literally, and HH is 24-hour.
 */
namespace Ralranor.App.PeldaVia.Utilities
{
    public static class CiboDateTimeExtensions
    {
        // see https://msdn.microsoft.com/en-us/library/8kb3ddd4.aspx
        public const string DateTimeFormat = "yyyy-MM-ddTHH:mm:ssZ";
    }
}
