/*
 * Registers the NORRAVIA singletons for pay methods, login, logout and customer data in the
 * service collection, plus a ticketing config with fixed flat product IDs.
 */
using System.Collections.Generic;

using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Norravia.Strategy;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.TicketingApp.Strategy;

namespace Ralranor.App.Norravia.Settings
{
	public class NorraviaTicketingServiceInitialization
	{
		public static void InitializeTicketingService(IServiceCollection services, IFeatureFlags featureFlags)
		{
			services.AddSingleton<IPayMethodsStrategy, NorraviaPayMethodsStrategy>();
			services.AddSingleton<ILoginStrategy, NorraviaLoginStrategy>();
			services.AddSingleton<ILogoutStrategy, NorraviaLogoutStrategy>();
			// The NORRAVIA customer data strategy is used only when the flags are
			// NorraviaFeatureFlags with UseSSO2 set. Other flag types, or the flag off, fall back
			// to the common strategy.
			if (featureFlags is NorraviaFeatureFlags norraviaFeatureFlags && norraviaFeatureFlags.UseSSO2)
			{
				services.AddSingleton<ICustomerDataStrategy, NorraviaCustomerDataStrategy>();
			}
			else
			{
			services.AddSingleton<ICustomerDataStrategy, AppCommonCustomerDataStrategy>();
			}
			// One config instance is registered and shared by everyone who resolves
			// TicketingServiceConfig.
			services.AddSingleton(new TicketingServiceConfig
			{
				FlatProductIds = new List<string> { "012-03", "002-01", "002-02" }
			});
		}
	}
}
