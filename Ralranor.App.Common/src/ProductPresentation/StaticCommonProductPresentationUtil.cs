/*
 * Helpers that turn resource labels from the product configuration into images and texts. Each
 * method first strips the reference character when the label contains an @, then looks the label
 * up and falls back as that method defines.
 */
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;
using Ralranor.App.Module.Ticketing.ProductService;

namespace Ralranor.App.Common.ProductPresentation
{
    public static class StaticCommonProductPresentationUtil
    {
        /// <summary>
        /// Returns true with the matching image, or false with a null image when the label is null
        /// or the name is unknown.
        /// </summary>
        public static bool GetImageEnum(string label, out IImage image)
        {
            if (label != null)
            {
                if (label.Contains("@"))
                {
                    label = label.RemoveReferenceChar();
                }

                var img = ImageRessource.TryGetValue(label);
                if (img != null)
                {
                    image = img;
                    return true;
                }
            }
            image = null;
            return false;
        }

        /// <summary>
        /// Returns the tariff translation, or the stripped label itself when the translation is
        /// blank; a null or blank label gives an empty string.
        /// </summary>
        public static string GetString(string label, IResourcesCacheService resources, string tariffId)
        {
            if (!string.IsNullOrWhiteSpace(label))
            {
                if (label.Contains("@"))
                {
                    label = label.RemoveReferenceChar();
                }

                string res = resources.GetTariffResource(label, tariffId);
                if (string.IsNullOrWhiteSpace(res))
                {
                    res = label;
                }
                return res;

            }
            return "";
        }

        /// <summary>
        /// Returns null for a null label; otherwise returns whatever the text resource cache gives
        /// for the label and tariff.
        /// </summary>
        public static ITextResource GetTextResource(ICoreApp coreApp, string label, string tariffId)
        {
            if (label != null)
            {
                if (label.Contains("@"))
                {
                    label = label.RemoveReferenceChar();
                }

                return coreApp.GetService<ITextResourcesCache>().GetResource(label, tariffId);
            }
            return null;
        }
    }
}
