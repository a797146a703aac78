using System.Web;

namespace Ralranor.App.Core.Utilities
{
    /// <summary>
    /// Plain settings holder with no validation. Unset options keep language defaults: every bool
    /// is false and EmptyElementSuffix is null.
    /// </summary>
    public class MarkdownOptions
    {
        /// <summary>
        /// Should raw URL's be turned into links?
        /// </summary>
        public bool AutoHyperlink { get; set; }

        /// <summary>
        /// Should newlines become line breaks?
        /// **Note:** This breaks the markdown spec!
        /// </summary>
        public bool AutoNewlines { get; set; }
  
        /// <summary>
        /// The suffix for empty element tags (for example: " />" vs. "/>"
        /// </summary>
        public string EmptyElementSuffix { get; set; }
        
        /// <summary>
        /// Replace special characters in href properties that might be 
        /// problematic with their HTML entity equivalents.
        /// </summary>
        public bool EncodeProblemUrlCharacters { get; set; }
        
        /// <summary>
        /// Should [MAILTO] links be created for plain email addresses?
        /// </summary>
        public bool LinkEmails { get; set; }

        public bool StrictBoldItalic { get; set; } = false;
    }
}
