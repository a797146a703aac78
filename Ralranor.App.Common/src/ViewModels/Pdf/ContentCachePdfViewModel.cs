/*
 * Fills the inherited Bytes with a PDF in a cache-first order. Setup builds two commands around
 * one file location, and presentation completion starts the main one without awaiting it. That
 * command shows the locally stored German content at once, then asks the server for a fresh copy
 * and swaps Bytes only if LastModified changed. When nothing is stored, it first shows a bundled
 * platform resource, then loads from the server and shows whatever arrives. Setup must run before
 * presentation completes, because the command fields are set only there.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.TicketingApp;
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Common.ViewModels.Pdf
{
    public class ContentCachePdfViewModel : PdfViewModel, IContentCachePdfViewModel
    {
        /// <summary>
        /// Assigned only in Setup; null until then.
        /// </summary>
        private ICommand _loadPdfCommand;
        private ICommand _loadFallbackPdfCommand;

        public ContentCachePdfViewModel(ICoreApp coreApp) : base(coreApp)
        {
        }

        public void Setup(string fileName, string fileExtension, string folderName, string subPath = null)
        {
            var ticketingService = CoreApp.GetService<ITicketingServiceApp>();
            var resourcesService = CoreApp.GetService<IPlatformResourceService>();

            PdfFileName = fileName;

            // Reads the bundled copy from the platform resources; a null result leaves Bytes as it
            // was.
            _loadFallbackPdfCommand = new ActionCommand(() =>
            {
                var contentBytes = resourcesService.GetContent(
                    fileName,
                    fileExtension,
                    folderName,
                    subPath);

                if (contentBytes != null)
                {
                    Bytes = contentBytes;
                }
            });

            _loadPdfCommand = new AsyncCommand(async () =>
            {
                // Stored content is shown at once, before any server round trip.
                var contentResult = await ticketingService.GetContent(ContentLanguageId.German, fileName, fileExtension, folderName, subPath);
                if (contentResult.Success && contentResult.Content != null)
                {
                    Bytes = contentResult.Content.Data;

                    // Asks the server for the same item; the stored copy is read again only when
                    // this reports CommonError.None.
                    var loadContentError = await ticketingService.LoadContent(ContentLanguageId.German, fileName, fileExtension, folderName, subPath);

                    // If loadContentFromServer is successful we check if content has changed
                    if (loadContentError == CommonError.None)
                    {
                        var newContentResult = await ticketingService.GetContent(ContentLanguageId.German, fileName, fileExtension, folderName, subPath);

                        if (newContentResult.Success && newContentResult.Content != null)
                        {
                            // Comparing LastModified leaves Bytes untouched when the server sent
                            // the version already shown.
                            if (newContentResult.Content.LastModified != contentResult.Content.LastModified)
                            {
                                Bytes = newContentResult.Content.Data;
                            }
                        }
                    }
                }
                else
                {
                    // If content is not available we try to load the fallback content
                    await _loadFallbackPdfCommand.Execute();

                    // And after that we try to load it from server
                    var loadContentError = await ticketingService.LoadContent(ContentLanguageId.German, fileName, fileExtension, folderName, subPath);

                    if (loadContentError == CommonError.None)
                    {
                        var newContentResult = await ticketingService.GetContent(ContentLanguageId.German, fileName, fileExtension, folderName, subPath);
                        if (newContentResult.Success && newContentResult.Content != null)
                        {
                            // No earlier stored version exists to compare, so any successful
                            // result replaces the fallback bytes.
                            Bytes = newContentResult.Content.Data;
                        }
                    }
                }
                return;
            });
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // Started without awaiting, so presentation completes at once while the load runs on;
            // CoreApp.AppLog is handed to DoNotWait alongside the task.
            _loadPdfCommand.Execute().DoNotWait(CoreApp.AppLog);

        }
    }
}
