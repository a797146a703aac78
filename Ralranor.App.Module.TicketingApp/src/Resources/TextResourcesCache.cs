/*
 * Keeps one text resource per key and optional tariff id. The first time a combination is
 * requested, it creates and stores a new TextResourceApp, so later lookups return the same object.
 */
using System.Collections.Generic;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.TicketingApp.Resources
{
    public class TextResourcesCache : ITextResourcesCache
    {
        public static TextResourcesCache Instance { get; private set; } = new TextResourcesCache();

        private IDictionary<string, ITextResource> _cache = new Dictionary<string, ITextResource>();
        
        public TextResourcesCache()
        {
        }

        public ITextResource Register(ITextResource textResource)
        {
            // The tariff id is appended after " - ", so key "Title" with tariff "T1" is stored
            // under "Title - T1", while an empty or null tariff uses the bare key. Register
            // overwrites any earlier entry with that key.
            var key = textResource.Key + (string.IsNullOrEmpty(textResource.TariffId) ? "" : " - " + textResource.TariffId);
            _cache[key] = textResource;
            
            return textResource;
        }

        public ITextResource GetResource(string key, string tariffId = null)
        {
            var lookupKey = key+ (string.IsNullOrEmpty(tariffId) ? "" : " - " + tariffId);
            if (_cache.TryGetValue(lookupKey, out var value))
            {
                return value;
            }

            var newValue = new TextResourceApp(key, tariffId);
            _cache[lookupKey] = newValue;

            return newValue;
        }
    }
}
