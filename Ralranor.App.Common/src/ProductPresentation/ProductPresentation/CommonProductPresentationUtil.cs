/*
 * Resolves presentation labels into theme images, tariff-specific strings and text resources. Each
 * method first calls RemoveReferenceChar when the label contains "@", then looks the cleaned label
 * up in its own source: the ImageRessource theme table, the IResourcesCacheService passed in, or
 * the ITextResourcesCache fetched from the app's service locator.
 */
using Ralranor.App.Common.ProductPresentation.ProductPresentation.Interfaces;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ProductPresentation.ProductPresentation
{
   public class CommonProductPresentationUtil : ICommonProductPresentationUtil
   {
      /// <summary>
      /// Returns true only when the label is non-null and the theme lookup yields an image; every
      /// false path sets the out image to null.
      /// </summary>
      public bool GetImageEnum(string label, out IImage image)
      {
         if (label != null)
         {
            if (label.Contains("@"))
            {
               label = label.RemoveReferenceChar();
            }

            IImage imageFromTheme = ImageRessource.TryGetValue(label);
            if (imageFromTheme != null)
            {
               image = imageFromTheme;
               return true;
            }

            image = null;
            return false;
         }

         image = null;
         return false;
      }

      public string GetString(string label, IResourcesCacheService resources, string tariffId)
      {
         if (!string.IsNullOrWhiteSpace(label))
         {
            if (label.Contains("@"))
            {
               label = label.RemoveReferenceChar();
            }

            string res = resources.GetTariffResource(label, tariffId);
            // A missing or whitespace resource falls back to the cleaned label itself, so a known
            // label never comes back blank; a null or whitespace label returns an empty string
            // instead.
            if (string.IsNullOrWhiteSpace(res))
            {
               res = label;
            }

            return res;
         }

         return "";
      }

      public ITextResource GetTextResource(ICoreApp coreApp, string label, string tariffId)
      {
         // Unlike GetString, only null is rejected here, so an empty or whitespace label still
         // reaches the text resource cache.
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
