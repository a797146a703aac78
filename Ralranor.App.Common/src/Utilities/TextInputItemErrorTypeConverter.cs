/*
 * Supplies one platform converter that turns a MenuItemError into display text. The error key is
 * looked up in the resource cache at conversion time, with the cache service resolved from the app
 * container on each call. The text is formatted with the error's arguments when they are present.
 */
using System.Collections.Generic;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Extensions;

namespace Ralranor.App.Common.Utilities
{
    public class TextInputItemErrorTypeConverter : IPlatformTypeConverterProvider
    {
        private readonly ICoreApp _coreApp;

        public TextInputItemErrorTypeConverter(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        public IEnumerable<PlatformTypeConverter> ProvidePlatformConverters()
        {
            yield return new PlatformTypeConverter<MenuItemError, string>(ConvertToString);
        }

        /// <summary>
        /// A null item or a null Error yields an empty string. When ErrorArgs is set, the resource
        /// text is used as a format string, so its placeholders must match the supplied arguments
        /// or string.Format throws.
        /// </summary>
        private string ConvertToString(MenuItemError errorItem)
        {
            var error = "";

            if (errorItem?.Error != null)
            {
                var errorString = _coreApp.GetService<IResourcesCacheService>().GetResString(errorItem.Error);
                error = errorItem.ErrorArgs != null ? string.Format(errorString, errorItem.ErrorArgs) : errorString;
            }

            return error;
        }
    }
}
