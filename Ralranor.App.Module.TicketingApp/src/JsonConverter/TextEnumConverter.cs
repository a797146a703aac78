/*
 * Serializes a text resource as its Key string and, on reading, resolves that key through the
 * app's ITextResourcesCache service. It applies to any type assignable to ITextResource. The cache
 * is fetched from the core app on first use and then kept in a field.
 */
using System;
using Newtonsoft.Json;
using Ralranor.App.Core.Architecture;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.TicketingApp.Resources;

namespace Ralranor.App.Module.TicketingApp.JsonConverter
{
    public class TextEnumConverter : Newtonsoft.Json.JsonConverter
    {
        private readonly ICoreApp _coreApp;
        private ITextResourcesCache _textResourcesCache;
        /// <summary>
        /// The service only has to be resolvable by the first ReadJson, not when the converter is
        /// constructed. After that first lookup the stored instance is reused.
        /// </summary>
        private ITextResourcesCache _textResources => _textResourcesCache ?? (_textResourcesCache = _coreApp.GetService<ITextResourcesCache>());

        public TextEnumConverter(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is ITextResource textResource)
            {
                writer.WriteValue(textResource.Key);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var value = serializer.Deserialize<string>(reader);
            if (value != null)
            {
                // Only the key is written and read, so a resource's TariffId is not carried
                // through JSON. With TextResourcesCache as the service, an unknown key yields a
                // new resource rather than null.
                var textResource = _textResources.GetResource(value);
                return textResource;
            }

            return null;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(ITextResource).IsAssignableFrom(objectType);
        }
    }
}
