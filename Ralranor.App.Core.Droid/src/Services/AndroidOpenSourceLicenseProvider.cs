/*
 * Builds the open source license list from files in the "Licenses" asset folder, read through the
 * top presentation's activity. Only .txt and .md names are kept. Each license title is the file
 * name without its extension, with underscores turned into spaces, and its text is the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Core.Droid.Services
{
    public class AndroidOpenSourceLicenseProvider : IOpenSourceLicenseProvider
    {
        private readonly ICoreApp _coreApp;
        private readonly string _rootAssetFolder;
        private readonly List<string> _validExtensions;

        public AndroidOpenSourceLicenseProvider(ICoreApp coreApp)
        {
            this._coreApp = coreApp;
            this._validExtensions = new List<string>
            {
                ".txt",
                ".md",
            };
            this._rootAssetFolder = "Licenses";
        }

        public List<License> GetLicenses()
        {
            var activity = this._coreApp.GetService<IPresenter>().TopPresentation.GetActivity();
            string[] files = activity.Assets.List(_rootAssetFolder);

            List<License> returnValue = new List<License>();
            foreach (string assetName in files)
            {
                // The comparison is ordinal and case-sensitive, so a name such as "MIT.TXT" is
                // skipped.
                if (_validExtensions.Any(v => assetName.EndsWith(v, StringComparison.Ordinal)))
                {
                    using (StreamReader sr = new StreamReader(activity.Assets.Open(Path.Combine(_rootAssetFolder, assetName))))
                    {
                        string title = Path.GetFileNameWithoutExtension(assetName);
                        // Example: "Apache_License.md" gives the title "Apache License".
                        title = title.Replace('_', ' ');
                        var license = sr.ReadToEnd();

                        returnValue.Add(new License(title, license));
                    }
                }
            }
            // Licenses follow the order returned by Assets.List, and the list is empty when no
            // file matches.
            return returnValue;
        }
    }
}
