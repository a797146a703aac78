namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// IServiceHelper is designed to group some device context independent structs and helper methods
    /// </summary>
    public interface IServiceHelper
    {
        /// <summary>
        /// Puts text into the clipboard.
        /// </summary>
        /// <param name="text">Text to copy.</param>
        void CopyText(string text);

        /// <summary>
        /// Opens the system phone call dialog.
        /// </summary>
        /// <param name="number">Number.</param>
        void OpenTelephone(string number);

        /// <summary>
        /// Opens the system mail client with a given mail address.
        /// </summary>
        /// <param name="recipients">Mail Addresses.</param>
        /// <param name="subject">Subject.</param>
        /// <param name="body">Body.</param>
        /// <param name="attachmentFilePaths">Attachment file path.</param>
        Task WriteEmail(string[] recipients, string subject, string body, string[] attachmentFilePaths = null);

        /// <summary>
        /// Opens the system default web browser with the given url.
        /// </summary>
        /// <link href="https://developer.apple.com/library/prerelease/content/featuredarticles/iPhoneURLScheme_Reference/Introduction/Introduction.html#//apple_ref/doc/uid/TP40007899"></link>
        /// <link href="http://developer.android.com/guide/components/intents-common.html?emulate=1"></link>
        /// <param name="url">URL.</param>
        void OpenUrl(string url);

        /// <summary>
        /// Opens the settings.
        /// </summary>
        /// <returns><c>true</c>, if settings was opened, <c>false</c> otherwise.</returns>
        bool OpenSettings();
    }
}
