/*
 * Sets up the ticketing module's core environment. The constructor initializes the core app with
 * the given context, wraps the supplied text and image enum types in resource type sets, and
 * registers both sets as singletons on that same context.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.ResourceTypes;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.GenericPaymentProvider;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PriceLevel;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.TariffPoints;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Tickets;
using Ralranor.App.Module.Ticketing.Utils;
using Ralranor.App.Module.VasWebApi;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
	internal class TicketingServiceIocContainer
	{
		public TicketingServiceIocContainer(IAppContext app, 
			IEnumerable<Type> textResourceEnums, 
			IEnumerable<Type> imageResourceEnums)
		{
			// Core initialization runs first, so the context is already set up as the core app
			// before the resource singletons are registered on it.
			CoreApp.InitializeApp(app);
			// The enum type collections are wrapped as passed in; no filtering or checking happens
			// here.
			var textRes = new ProjectTextResourceTypes(textResourceEnums);
			var imageRes = new ProjectImageResourceTypes(imageResourceEnums);
			app.RegisterSingleton(textRes, false);
			app.RegisterSingleton(imageRes, false);
		}
	}
}
