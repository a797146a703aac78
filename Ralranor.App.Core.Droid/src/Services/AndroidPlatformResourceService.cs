/*
 * Loads a bundled Android raw resource as bytes, using the top presented view's activity as
 * context or, failing that, the application context. Folder, optional subfolder and file name are
 * flattened into one lowercase resource name, which is resolved to an id and read fully into
 * memory. Null is returned when there is no context or no resource matches.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Ralranor.App.Core.Architecture;
using System.IO;
using Xamarin.Essentials;

namespace Ralranor.App.Core.Droid.Services
{
    public class AndroidPlatformResourceService : Ralranor.App.Core.Contracts.IPlatformResourceService
    {
        private readonly ICoreApp _coreApp;

        public AndroidPlatformResourceService(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }
        public byte[] GetContent(string fileName, string fileExtension, string folderName, string subfolderName = null)
        {
            
            Context context = _coreApp.GetService<IPresenter>()?.TopPresentation?.PlatformView as Activity;
            if (context == null)
                context = Android.App.Application.Context;
            if (context != null)
            {
                // Segments are joined with underscores and lowercased. For example, folder
                // "Images", subfolder "Icons" and file "Logo" give "images_icons_logo", and with
                // no subfolder they give "images_logo".
                var rawFileName = (folderName + "_"
                    + (subfolderName != null ? subfolderName + "_" : "")
                    + fileName).ToLowerInvariant();
                int resourceId = context.Resources.GetIdentifier(rawFileName, "raw", context.PackageName);
                // GetIdentifier yields 0 when no raw resource has that name.
                if (resourceId != 0)
                {
                    using (Stream rawResource = context.Resources?.OpenRawResource(resourceId))
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            rawResource.CopyTo(ms);
                            return ms.ToArray();
                        }
                    }
                }
            }
            return null;
        }
    }
}
