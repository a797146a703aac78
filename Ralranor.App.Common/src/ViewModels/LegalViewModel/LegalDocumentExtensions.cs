/*
 * Maps each LegalDocument value to the parts of a content location: folder, two sub paths, file
 * name and extension. The folder, both sub paths and the extension come out the same for all four
 * listed documents; only the file name differs. ContentFileName and ContentFileExtension throw
 * ArgumentOutOfRangeException for any other value.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing;
using Ralranor.Api.Core.Contracts;
using System;

namespace Ralranor.App.Common.ViewModels.LegalViewModel
{
    public static class LegalDocumentExtensions
    {
        /// <summary>
        /// The argument is never read, so every document resolves to the same folder.
        /// </summary>
        public static string ContentFolderName(this LegalDocument legalDocument)
        {
            return "Legal";
        }

        /// <summary>
        /// Returns null for every document, so no extra path segment is produced.
        /// </summary>
        public static string ContentSubPath(this LegalDocument legalDocument) => null;

        public static string ContentLocalSubPath(this LegalDocument legalDocument) => null;

        public static string ContentFileName(this LegalDocument legalDocument)
        {
            // A new LegalDocument member needs a case here and in ContentFileExtension, or both
            // methods throw for it.
            switch (legalDocument)
            {
                case LegalDocument.TermsOfService: return "AGB";
                case LegalDocument.PrivacyPolicy: return "DSE";
                case LegalDocument.TrackingInfo: return "TrackingInfo";
                case LegalDocument.MarketingByMail: return "Marketing";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Every listed document maps to "html"; the switch exists only so unlisted values throw.
        /// </summary>
        public static string ContentFileExtension(this LegalDocument legalDocument)
        {
            switch (legalDocument)
            {
                case LegalDocument.TermsOfService: return "html";
                case LegalDocument.PrivacyPolicy: return "html";
                case LegalDocument.TrackingInfo: return "html";
                case LegalDocument.MarketingByMail: return "html";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
