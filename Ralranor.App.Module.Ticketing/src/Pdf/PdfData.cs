/*
 * Holds a PDF document as a file path together with its raw bytes.
 */
namespace Ralranor.App.Module.Ticketing.Pdf
{
    public class PdfData
    {
        public string FilePath { get; set; }
        public byte[] Bytes { get; set; }
    }
}
