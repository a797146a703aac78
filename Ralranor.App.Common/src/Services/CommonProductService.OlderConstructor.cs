/*
 * Adds constructor wiring and tariff-zone helpers to the product service. The constructor stores
 * the injected services and hands the tariff index updater to the base class. The helpers read a
 * product's parameter list and keep only `TariffZonesParameter` entries whose resource path has a
 * null second segment. `GetSubjectShortName` relies on `GetTopTariffSubjectsFromProductParameter`
 * returning at most one entry, and `GetSelectedPath` projects each matching entry's selected value
 * into a tuple.
 */
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Common.Database;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Tickets;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.TicketingApp.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.ProductParameter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using static Ralranor.App.Module.VasWebApi.VasWebApi;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// Holds the injected `IAvailableProductsService`, despite the field's name.
        /// </summary>
        private readonly IAvailableProductsService _applicationCacheService;
        private readonly ISettingsService _settingsService;
        private readonly ILogger _logger;
        private readonly PaymentMethodsManager _paymentMethodsManager;
        private readonly TicketValidationHandlerService _ticketValidationHandlerService;
        private readonly IApplicationInformationService _applicationInformationService;
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Only the tariff index updater goes to the base constructor; every other dependency is
        /// kept in a field of this partial class.
        /// </summary>
        public CommonProductService(IAvailableProductsService availableProductsService, ITariffIndexUpdater tariffIndexUpdater, ISettingsService settingsService,
                ILogger logger, PaymentMethodsManager paymentMethodsManager,
                TicketValidationHandlerService ticketValidationHandlerService, IApplicationInformationService applicationInformationService,
                IServiceProvider serviceProvider) : base(tariffIndexUpdater)
        {
            _applicationCacheService = availableProductsService;
            _settingsService = settingsService;
            _logger = logger;
            _paymentMethodsManager = paymentMethodsManager;
            _ticketValidationHandlerService = ticketValidationHandlerService;
            _applicationInformationService = applicationInformationService;
            _serviceProvider = serviceProvider;
        }

        #region Parameterlogik überladen

        

        private IEnumerable<ProductParameterApp> GetParameterOfType<T>(IEnumerable<ProductParameterApp> prodParams, NamedRessourceName name) where T : ProductParameterApp
        {
            // The `SequenceEqual` match further down needs a path of exactly three segments: the
            // map type, a null, and the resource name, in that order.
            var path = new[] { name.GetMapType().ToString(), null, name.ToString() };
            var param = prodParams.OfType<T>();
            return param.Where(p => p.RessourceMap.Path.SequenceEqual(path));
        }

        #endregion

        #region Search for PricedProducts

        private string GetSubjectShortName(IEnumerable<ProductParameterApp> prodParams)
        {
            // If the helper returns null, the `?.` below returns null without calling `First`.
            var subjects = GetTopTariffSubjectsFromProductParameter(prodParams);
            return subjects?.First().Key;
        }

        private static Dictionary<string, TariffPoint> GetTopTariffSubjectsFromProductParameter(IEnumerable<ProductParameterApp> prodParams)
        {
            // Indexing `Path[1]` requires each zone parameter's path to have at least two
            // segments.
            var td = prodParams.OfType<TariffZonesParameter>().Where(p => p.RessourceMap.Path[1] == null);

            if (!td.Any())
                return null;

            // Parameters that share a `Tariffzone` collapse to the first one. For example, two
            // entries for the same zone become one group, while two different zones make two
            // groups and trigger the exception below.
            var selectedGroup = td.GroupBy(g => g.Tariffzone)
                .Select(f => f.First()).ToList();

            if (!selectedGroup.Any())
                return null;

            if (selectedGroup.Count != 1)
                throw new Exception("TariffSubjects return more then one selected");
          
            var paramToAdd = selectedGroup.Select(p => p.GetSelectedValue()).ToList();
            // Pairs each kept parameter with its own selected value. The value becomes the key, so
            // the dictionary holds exactly one entry.
            var topSubjects = selectedGroup.Zip(paramToAdd, (s, t) => new { TariffSubject = s, Alternative = t })
                .ToDictionary(d => d.Alternative, d => d.TariffSubject);

            return topSubjects;
        }

        private static bool RecursiveAddTariffPoint(ICollection<TariffPoint> workingSet, TariffPointElement rootTariff)
        {
            var added = false;

            // Adds `rootTariff` only when it is not already the zone of an entry and its parent's
            // identifier matches an entry's zone. A root without a parent is never added.
            foreach (var parent in workingSet)
            {
                if (rootTariff.ElementIdentifier == parent.Tariffzone.ElementIdentifier)
                {
                    continue;
                }

                if (rootTariff.Parent == null)
                    continue;

                if (rootTariff.Parent.ElementIdentifier != parent.Tariffzone.ElementIdentifier)
                    continue;

                workingSet.Add(new TariffPoint { Tariffzone = rootTariff, Children = rootTariff.Children });

                added = true;
                // Leaves the loop right after `Add`, so enumeration does not continue over the
                // collection it just changed. Only one entry is added per call.
                break;
            }
            return added;
        }

        #endregion

        #region GetSelectedValue
        public static IEnumerable<(ProductGroupType ptype, string TariffIndex, DateTime ValidPeriod)> GetSelectedPath(IEnumerable<ProductParameterApp> productParameters)
        {
            // Execution is deferred: the filter and the `GetSelectedValue` calls run only when the
            // caller enumerates the result.
            var pp = productParameters.OfType<TariffZonesParameter>().Where(p => p.RessourceMap.Path[1] == null);
            return
                pp.Select(p => p.GetSelectedValue())
                .Select(s => (s.ProductType, s.TariffIndex, s.ValidPeriod));
        }
       
        #endregion

    }
}
