/*
 * Settings for a PDF view: title, file names, and folder name defaulting to "pdf".
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Pdf
{
    public class PdfViewConfig
    {
        public string Title { get; set; }
        public List<string> PdfFileNames { get; set; }
        public string PdfFolderName { get; set; } = "pdf";
    }
}
