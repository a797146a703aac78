/*
 * Contract that supplies the format string for a logs mail subject.
 */
namespace Ralranor.App.Core.Services
{
    public interface ILogsServiceMailSubjectFormatProvider
    {
        string MailSubjectFormat();
    }
}
