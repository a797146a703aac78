namespace Ralranor.App.Module.Ticketing.Strategy
{
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Module.Ticketing.Contracts;
    using Ralranor.App.Module.Ticketing.Contracts.Common;
    using Ralranor.App.Module.Ticketing.Contracts.Strategy;
    using Ralranor.App.Module.Ticketing.TicketingService.Models.Common;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// <see cref="CommonContentCacheStrategy"/> is the default <see cref="ContentCacheStrategy"/>.
    /// It requests contents from the backend and stores them in a cache.
    /// (e.g Colored Logos, and any other file, which is loaded from backend.)
    /// </summary>
    public class CommonContentCacheStrategy : TicketingService.Strategy.Cache.ContentCacheStrategy
    {
        /// <summary>
        /// All languages share one stored entry under this key, so each update reads and rewrites
        /// the whole cache.
        /// </summary>
        private const string ContentCacheKey = "ContentCache";

        private readonly IKeyValueDatabase _keyValueDatabase;

        /// <inheritdoc/>
        protected override int MaxDaysAfterRefresh { get; } = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonContentCacheStrategy"/> class.
        /// </summary>
        /// <param name="keyValueDatabase">The key value database for cache operations.</param>
        public CommonContentCacheStrategy(IKeyValueDatabase keyValueDatabase)
        {
            if (keyValueDatabase == null)
            {
                // The message goes in the paramName slot of ArgumentNullException.
                throw new ArgumentNullException("CommonContentCacheStrategy nicht richtig initialisiert");
            }

            this._keyValueDatabase = keyValueDatabase;
        }

        /// <inheritdoc/>
        public override CacheStrategyType Type => CacheStrategyType.Content;

        /// <summary>
        /// Read, change, write on the shared entry; two calls at once can overwrite each other's
        /// changes. Returns the store's write result.
        /// </summary>
        protected virtual async Task<bool> UpdateCacheItem(IContent content, ContentLanguageId languageId)
        {
            var contents = await _keyValueDatabase.GetValueAsync<ContentsCache>(CommonContentCacheStrategy.ContentCacheKey);
            contents = contents ?? new ContentsCache();
            if (contents.Contents == null)
            {
                contents.Contents = new Dictionary<ContentLanguageId, HashSet<IContent>>();
            }

            if (contents.Contents.ContainsKey(languageId) == false)
            {
                contents.Contents[languageId] = new HashSet<IContent>();
            }

            var contentsPerLanguage = contents.Contents[languageId];

            // functionality to force only one content item per key and language
            contentsPerLanguage.RemoveWhere(contentExisting => content.Key == contentExisting.Key);
            // The removal before this keeps at most one item per Key in each language, so a reload
            // replaces the old item rather than adding a second.
            contentsPerLanguage.Add(content);

            var result = await _keyValueDatabase.SetValueAsync(CommonContentCacheStrategy.ContentCacheKey, contents);
            return result;
        }

        /// <inheritdoc/>
        public override async Task<(ContentsCache, ContentError)> GetCache(ITicketingService ticketingService)
        {
            var contents = await this.GetCache();
            return (contents, ContentError.NONE);
        }

        /// <summary>
        /// Gets the currently used cache object.
        /// </summary>
        /// <returns>The cache object; an empty one is stored and returned if none exists yet.</returns>
        private async Task<ContentsCache> GetCache()
        {
            var contentCache = await _keyValueDatabase.GetValueAsync<ContentsCache>(CommonContentCacheStrategy.ContentCacheKey);
            if (contentCache == null)
            {
                contentCache = new ContentsCache();
                // Stores an empty cache on first use so later reads find an entry.
                await _keyValueDatabase.SetValueAsync(CommonContentCacheStrategy.ContentCacheKey, contentCache);
            }

            return contentCache;
        }

        /// <inheritdoc/>
        public override async Task<CommonError> LoadContent(
            ITicketingService ticketingService,
            ContentLanguageId languageId,
            string fileName,
            string fileExtension,
            string folderName,
            string subPathCache = null,
            string subPathServer = null,
            string staticUrlPath = null)
        {
            // get last file modfication date and build request
            var getContentResult = await this.GetContent(languageId, fileName, fileExtension, folderName, subPath: subPathCache);
            // Without a usable cached copy, asks for the file as modified since 1970, so the
            // server sends the full file.
            var ifModifiedSinceDateOffset = new DateTimeOffset(new DateTime(1970, 1, 1));
            // The cached date is only used if it came from the same background system; after a
            // switch the file is fetched again.
            if (getContentResult?.LastModified != null && ticketingService.BackgroundSystemType == getContentResult.BackgroundSystemType)
            {
                ifModifiedSinceDateOffset = getContentResult.LastModified.Value;
            }

            // request the file from server and store in memory if modified
            var relativeContentPath = string.Empty;
            if (languageId != ContentLanguageId.NONE
                && languageId != ContentLanguageId.All)
            {
                // NONE and All get no language folder. Example: languageId "de", folder "logos",
                // file "x.png" gives "de/logos/x.png".
                relativeContentPath += string.Format("{0}/", languageId);
            }

            relativeContentPath += folderName + "/";

            if (subPathServer != null)
            {
                relativeContentPath += subPathServer + "/";
            }

            relativeContentPath += fileName + "." + fileExtension;

            var contentResult = await ticketingService.GetStaticContent(relativeContentPath, ifModifiedSinceDateOffset, staticUrlPath);
            if (contentResult.Success)
            {
                // store Data in memory, as stream is closed elsewhere already
                byte[] contents = new byte[contentResult.Content.Data.Length];
                // A single ReadAsync may return fewer bytes than asked for, and its count is not
                // checked. Data must report its Length for the buffer to be sized.
                await contentResult.Content.Data.ReadAsync(contents, 0, contents.Length);

                var stateLogo = new Content()
                {
                    FileName = fileName,
                    FileExtension = fileExtension,
                    FolderName = folderName,
                    SubPath = subPathCache,
                    LanguageId = languageId,
                    Data = contents,
                    LastModified = contentResult.Content.LastModified,
                    BackgroundSystemType = ticketingService.BackgroundSystemType,
                };

                // The result of storing is ignored; NONE is returned even if the write failed.
                await this.UpdateCacheItem(stateLogo, languageId);

                return CommonError.NONE; // get it out of memory
            }
            else if (contentResult.CommonError == CommonError.NOT_MODIFIED)
            {
                // Server indicated the file was not modified since last request. That is ok. We just return true so that we can return memory content.
                return CommonError.NONE;
            }
            else if (getContentResult != null)
            {
                // Other server failures still report NONE when an older cached copy exists, so
                // callers can use that copy.
                return CommonError.NONE;
            }
            else
            {
                // Only with no cached copy at all does the server's error reach the caller.
                return contentResult.CommonError;
            }
        }

        /// <inheritdoc/>
        public override async Task<IContent> GetContent(ContentLanguageId languageId, string fileName, string fileExtension, string folderName, string subPath = null)
        {
            var contents = await this.GetCache();
            if (contents == null
                || contents.Contents == null)
            {
                return null;
            }

            if (contents.Contents.TryGetValue(languageId, out HashSet<IContent> language))
            {
                // Items match on file name, extension, folder and sub path; Key is not compared
                // here.
                return language.FirstOrDefault((content) =>
                {
                    return content.FileName == fileName
                        && content.FileExtension == fileExtension
                        && content.FolderName == folderName
                        && content.SubPath == subPath;
                });
            }

            return null;
        }
    }
}
