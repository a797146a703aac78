/*
 * Launcher activity that copies values from its starting intent into shared app state, then shows
 * the main layout. A ticket notification becomes a notification item whose command does nothing. A
 * shortcut type is always copied. A link is kept as a deep link only for the hosts it recognises.
 * CreateApp builds the platform app object.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using AndroidX.Lifecycle;
using Ralranor.App.Norravia.Droid.AppVersion;
using Ralranor.App.Common.Droid;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;

namespace Ralranor.App.Norravia.Droid
{
	[Activity(
		Label = "Tickets",
		Theme = "@style/Norravia_TicketApp_MainActivity",
		Icon = "@drawable/ic_norravia_tickets",
		RoundIcon = "@drawable/ic_norravia_tickets_round",
		MainLauncher = true,
		NoHistory = true,
		Exported = true,
		ScreenOrientation = ScreenOrientation.Portrait,
		ConfigurationChanges = ConfigChanges.UiMode)]
	public class MainActivity : CommonMainActivity
	{
		public const string LogIdentifier = "BVGTICKETS";
		public const string RebuildWorkaround = "327d2538s";

		public MainActivity() : base(LogIdentifier, true)
		{
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			var ticketId = Intent.GetStringExtra("TicketId");
			if(ticketId != null)
			{
				// A missing extra yields 0, and DateTime(long) reads the value as ticks, so the
				// date becomes DateTime.MinValue.
				var notificationDateId = Intent.GetLongExtra("NotificationDateId", 0);
				var message = Intent.GetStringExtra("Message");
				// Awaits an already completed task, so running the notification's command has no
				// effect.
				async Task action() => await Task.CompletedTask;

				CoreMainActivity.CoreApp.NotificationItem = new Core.Services.NotificationItem(ticketId, new DateTime(notificationDateId), null, null, message, new Core.Architecture.Commands.AsyncCommand(action));
			}

			var shortcutTypeIdentifier = Intent.GetStringExtra("ShortcutTypeIdentifier");
			// This is assigned even when the extra is absent, so any earlier selection is replaced
			// by null.
			CoreMainActivity.CoreApp.SelectedShortcutTypeId = shortcutTypeIdentifier;

			var appLinkData = Intent.Data;
			if(appLinkData != null)
			{
				// incoming link for buying ticket from external system
				if (appLinkData.Host == "buy_tickets" || // from web page
					appLinkData.Host == "www.transit-operator.example" || // from website with link to ticketapp search page
					(appLinkData.Host.StartsWith("ticketapp-sso") && appLinkData.Host.EndsWith(".transit-operator.example")))   // from wallet wants to buy ticket (no deep link remains empty)
				{
					// The whole URI, including path and query, is stored as a string; other hosts
					// leave DeepLink unchanged.
					CoreMainActivity.CoreApp.DeepLink = appLinkData.ToString();
				}
			}

			SetContentView(Resource.Layout.activity_main);

			CompleteOnCreate();
		}

		protected override IAndroidApp CreateApp(Activity startContext,
			Core.Contracts.IAppLifecycleService lifeCycleService,
			Core.Contracts.IViewLifecycleService viewLifecycleService)
			=> new NorraviaAppDroid(this, lifeCycleService, viewLifecycleService);
	}
}
