/*
 * Resolves presentation assets from a label: an image, a plain string through a resources cache,
 * or a text resource through the core app, where the last two also take a tariff id.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ProductPresentation.ProductPresentation.Interfaces
{
    public interface ICommonProductPresentationUtil
    {
        /// <summary>
        /// As an out parameter, image is always assigned on a normal return, even when the result
        /// is false.
        /// </summary>
        bool GetImageEnum(
            string label,
            out IImage image);

        string GetString(
            string label,
            IResourcesCacheService resources,
            string tariffId);

        ITextResource GetTextResource(
            ICoreApp coreApp,
            string label,
            string tariffId);
    }
}
