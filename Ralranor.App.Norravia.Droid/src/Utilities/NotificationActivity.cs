/*
 * Handles a tapped ticket notification without showing any UI of its own. OnCreate reads the
 * TicketId and NotificationDateId extras. If the shared core app is missing or not initialized, it
 * relaunches MainActivity with the same extras. Otherwise it matches the ticket against wallet and
 * bundle tickets, runs the notification command found for that match and deletes the stored
 * notification. The activity finishes itself at the end of OnCreate.
 */
using System;
using Android.App;
using Android.Content;
using System.Collections.Generic;
using Android.OS;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Utilities;
using Ralranor.App.Module.Firebase.Droid;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.TicketingApp;
using AndroidX.AppCompat.App;
using Android.Content.PM;

namespace Ralranor.App.Norravia.Droid.Utilities
{
    [Activity(Theme = "@style/theme_activity_translucent", ScreenOrientation = ScreenOrientation.Portrait)]
    public class NotificationActivity : AppCompatActivity
    {
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
                
            string ticketId =  Intent.GetStringExtra("TicketId");
            // Defaults to 0 when the intent carries no such extra.
            long notificationDateId = Intent.GetLongExtra("NotificationDateId", 0);

            if (CoreMainActivity.CoreApp == null || !CoreMainActivity.CoreApp.IsInitialized)
            {
                // If app is terminated and is started by intent, the MainActivity is triggered to load necessary services 
                var intent = new Intent(this, typeof(MainActivity));

                // The MAIN action and LAUNCHER category make this look like a normal launcher
                // start of MainActivity.
                intent.SetAction("android.intent.action.MAIN");
                intent.AddCategory("android.intent.category.LAUNCHER");

                intent.PutExtra("TicketId", ticketId);
                intent.PutExtra("NotificationDateId", notificationDateId);

                StartActivity(intent);
            }
            else
            {
                var walletService = CoreMainActivity.CoreApp.GetService<IWalletService>();
                var bundleTicketService = CoreMainActivity.CoreApp.GetService<IBundleTicketService>();
                // The as cast yields null when the registered helper is not a
                // NorraviaNotificationHelper, and the check below then skips all handling.
                var notificationHelper = CoreMainActivity.CoreApp.GetService<INotificationHelper>() as NorraviaNotificationHelper;
                var notificationService = CoreMainActivity.CoreApp.GetService<INotificationService>();

                if (walletService != null && notificationHelper != null)
                {
                    List<WalletItem> walletItems = walletService.GetWalletDbItems();
                    List<Tuple<ProductGroupType, BundleTicket>> bundleTickets = bundleTicketService.GetBundleTickets();

                    string gattungsId = notificationHelper.CheckForGattungsIdMatch(ticketId, walletItems, bundleTickets);

                    if (!string.IsNullOrWhiteSpace(gattungsId))
                    {
                        var notificationCommand = notificationHelper.GetNotificationCommand(gattungsId);
                        if (notificationCommand != null)
                        {
                            // The stored notification is deleted only after the command has
                            // completed; NotificationItem?.Id passes null when no item is set.
                            await notificationCommand.Execute();
                            notificationService.DeleteNotification(CoreMainActivity.CoreApp.NotificationItem?.Id);
                            CoreMainActivity.CoreApp.NotificationItem = null;
                        }
                    }
                }
            }
            // Because OnCreate is async void, it returns to Android at the first await, and this
            // Finish runs in the continuation once the command is done.
            this.Finish();
        }
    }
}
