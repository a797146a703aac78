/*
 * PDF view model contract whose Setup locates the file by name, extension, folder and an optional
 * sub path.
 */
namespace Ralranor.App.Common.ViewModels.Pdf
{
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Utilities;

    public interface IContentCachePdfViewModel : IPdfViewModel
    {
        public void Setup(string fileName, string fileExtension, string folderName, string? subPath = null);
    }
}
