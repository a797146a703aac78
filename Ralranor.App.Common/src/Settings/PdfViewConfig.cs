/*
 * Settings for showing PDFs: a list of file names, a folder name that defaults to "pdf", and a
 * localized title.
 */
using System.Collections.Generic;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Settings
{

    public class PdfViewConfig
    {
        /// <summary>
        /// Has no initializer, so the list is null until it is assigned.
        /// </summary>
        public List<string> PdfFileNames { get; set; }

        public string PdfFolderName { get; set; } = "pdf";

        public ITextResource Title { get; set; }
    }

}
