/*
 * Sets up the app-wide infrastructure that subclasses inherit. The constructor builds one
 * HttpClient with the system proxy, gzip and deflate decoding and a two-minute timeout. The
 * factory overrides create the key-value database, the resource cache and the type converter. The
 * resource cache takes its language from the abstract GetCurrentLanguage and its settings from the
 * overridable CreateResourcesCacheServiceConfig. The type converter turns UI test ids and text
 * resources into strings, and its text lookup reads ResourcesCacheService when a value is
 * converted, not when the converter is built.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Ralranor.Api.Core;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Services;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Common.Settings
{
    /// <summary>
    /// Base app context that owns one shared HttpClient with compression and the text resource and
    /// type converter setup.
    /// </summary>
    public abstract class CommonApp : AppContextBase
    {
        /// <summary>
        /// Seconds.
        /// </summary>
        private const int HttpTimeOut = 120;

        /// <summary>
        /// Built once in the constructor and never replaced, so subclasses reuse the same client
        /// and its default headers for every request.
        /// </summary>
        protected HttpClient Client { get; }

        protected CommonApp(IAppLifecycleService appLifecycleService, IViewLifecycleService viewLifecycleService = null) : base(
            appLifecycleService, viewLifecycleService)
        {
            // Uses the system proxy, and the handler transparently decompresses gzip and deflate
            // responses.
            var httpClientHandler = new HttpClientHandler { Proxy = WebRequest.GetSystemWebProxy(), AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip };

            // The 120-second timeout applies to each request, and HttpClient cancels any request
            // still running after that.
            Client = new HttpClient(httpClientHandler) { Timeout = TimeSpan.FromSeconds(HttpTimeOut) };
            // Advertises both encodings so servers may compress responses the handler can decode.
            Client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
            Client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
        }

        /// <summary>
        /// Returns a default config, and subclasses override it to change how the resource cache is
        /// set up.
        /// </summary>
        protected virtual ResourcesCacheServiceConfig CreateResourcesCacheServiceConfig() => new ResourcesCacheServiceConfig();

        protected override IResourcesCacheService CreateResourcesCacheService(ICoreApp coreApp, IKeyValueDatabase keyValueDatabase,
            ISystemInfoHelper systemInfoHelper, IPlatformResourceService platformResourceService)
        {
            // The language is fixed when the resource cache is created; subclasses supply it.
            var languageId = GetCurrentLanguage();
            var resourcesCacheService = new AppResourcesCacheService(coreApp, languageId, keyValueDatabase, systemInfoHelper,
                platformResourceService, CreateResourcesCacheServiceConfig());
            return resourcesCacheService;
        }

        protected override IKeyValueDatabase CreateKeyValueDatabase() => CommonInitialization.CreateKeyValueDatabase(CoreApp);

        protected abstract LanguageId GetCurrentLanguage();

        protected override ITypeConverter CreateTypeConverter()
        {
            // The converter logs through the app log of CoreApp.
            var typeConverter = new TypeConverter(CoreApp.AppLog);

            typeConverter.AddPlatformTypeConverters(new Utilities.TextInputItemErrorTypeConverter(CoreApp));

            // Registers an empty list, which adds no converters.
            typeConverter.AddPlatformTypeConverters(new System.Collections.Generic.List<Core.Contracts.UserInterface.PlatformTypeConverter>());

            // Text resources with a non-null TariffId go to the tariff-specific lookup and all
            // others to the plain one, while UI test ids convert through ToString.
            typeConverter.AddPlatformTypeInterfaceConverters(new System.Collections.Generic.List<Core.Contracts.UserInterface.PlatformTypeConverter>
            {
                new Core.Contracts.UserInterface.PlatformTypeInterfaceConverter<IUITestAutomationId, string>(value => value.ToString()),
                new Core.Contracts.UserInterface.PlatformTypeInterfaceConverter<Api.Core.Contracts.ITextResource, string>(value =>
                    value.TariffId != null ? ResourcesCacheService.GetTariffResString(value) : ResourcesCacheService.GetResString(value))
            });
            return typeConverter;
        }
    }
}
