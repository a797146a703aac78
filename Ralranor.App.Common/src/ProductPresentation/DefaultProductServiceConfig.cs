/*
 * Supplies the ticketing product service configuration with a factory for ticket holder settings.
 * The constructor forwards all flags to the base configuration and installs
 * CreateTicketHolderConfig as GetTicketHolderConfig. Because of that, the name and birth date
 * hints are read from the resource cache each time the factory is invoked, not once at
 * construction.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.ProductService;
using Tx = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ProductPresentation
{
    public class DefaultProductServiceConfig : ProductServiceConfig
    {
        /// <summary>
        /// This day.month.year pattern goes to the birth date field as a fixed value and is not
        /// read from resources, so it stays the same whatever the localized hints say.
        /// </summary>
        private const string BirthDateFormat = "dd.MM.yyyy";

        private readonly ICoreApp _coreApp;

        public DefaultProductServiceConfig(ICoreApp coreApp,
            bool useCacheDatabase,
            bool useValidityParameterAsTitle,
            bool usesTicketShopWithOnlyPauschalTickets,
            int stationSearchRadius, bool hasTicketHolderParameter,
            bool showEmptyProductGroups = false)
            : base(useCacheDatabase, useValidityParameterAsTitle, usesTicketShopWithOnlyPauschalTickets, stationSearchRadius, hasTicketHolderParameter, showEmptyProductGroups)
        {
            this._coreApp = coreApp;
            GetTicketHolderConfig = CreateTicketHolderConfig;
        }

        /// <summary>
        /// Each call resolves the resources cache service again and builds a fresh
        /// TicketHolderConfig.
        /// </summary>
        private TicketHolderConfig CreateTicketHolderConfig()
        {
            var resCache = _coreApp.GetService<Core.Contracts.IResourcesCacheService>();

            return new TicketHolderConfig
            {
                FirstNameHint = resCache.GetResString(Tx.FIRST_NAME),
                LastNameHint = resCache.GetResString(Tx.LAST_NAME),
                BirthDateHint = resCache.GetResString(Tx.BIRTH),
                BirthDateFormat = BirthDateFormat
            };
        }
    }
}
