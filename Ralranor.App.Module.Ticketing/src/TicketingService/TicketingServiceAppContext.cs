/*
 * Supplies a ticketing-service app context whose hooks do no work. The base is built with two
 * nulls, every factory method and the binding declaration return null, and the start and
 * initialize hooks are empty.
 */
using System;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration.Contracts;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
	internal class TicketingServiceAppContext : AppContextBase
	{
		public TicketingServiceAppContext() : base(null, null)
		{
		}

		public override string GetBindingDeclaration(Object view)
		{
			return null;
		}

		public override void OnStart()
		{
		}

		protected override IConfiguration CreateConfiguration()
		{
			return null;
		}

		protected override IPresenter CreatePresenter()
		{
			return null;
		}

		/// <summary>
		/// The style is a constant, so every caller gets Light from this context.
		/// </summary>
		public override UserInterfaceStyle GetCurrentUserInterfaceStyle()
		{
			return UserInterfaceStyle.Light;
		}

		protected override ITypeConverter CreateTypeConverter()
		{
			return null;
		}

		protected override IUIThreadInvoker CreateUIThreadInvoker()
		{
			return null;
		}

		protected override IResourcesCacheService CreateResourcesCacheService()
		{
			return null;
		}

		protected override void OnInitialize()
		{
		}
	}
}
