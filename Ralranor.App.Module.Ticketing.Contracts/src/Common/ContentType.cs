/*
 * Formats a content body can take, from plain text to PDF; IMessage reports one.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    public enum ContentType
    {
        TextPlain = 0,
        TextURL = 1,
        TextMD = 2,
        TextHTML = 3,
        ImagePNG = 4,
        DocumentPDF = 5
    }
}
