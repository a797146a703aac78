/*
 * Runs Norravia's Android app inside the test process and checks what it does with launch intents,
 * presenter mappings, scheduled reminders, bundled texts and bound screens. Most tests share one
 * CoreApp that is built lazily, so the first test to touch it pays for initialization, and any
 * change a test makes to its services is seen by the tests after it. Proxy builds DispatchProxy
 * stubs whose replies can be set per member name. Launch starts the launcher activity with a
 * prepared intent. FindAll walks an inflated view tree so the tests can read the labels and
 * bindings the presenter's layouts produce.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.MenuItems;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.ViewModel;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Common;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Services;
using Ralranor.App.Core.Droid.Services.Notification;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment.GooglePay;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Norravia.Droid;
using Ralranor.App.Norravia.Droid.AppVersion;
using Ralranor.App.Norravia.Droid.Utilities;
using Ralranor.App.Norravia.Droid.Views;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Norravia.ViewModels.Onboarding;
using Xunit;
using CommonRes = Ralranor.App.Common.Droid.Resource;
using Droid = Ralranor.App.Norravia.Droid.Resource;
using NotificationItem = Ralranor.App.Core.Services.NotificationItem;

namespace Ralranor.Tests.NorraviaDroid
{
    public class NorraviaDroidTests
    {
        /// <summary>
        /// Norravia's app with its registrations; only the system info answers as a stub, since
        /// Xamarin.Essentials answers on a device only.
        /// </summary>
        private sealed class App : NorraviaAppDroid
        {
            /// <summary>
            /// The one lifecycle service is passed for both of the base constructor's lifecycle
            /// arguments, so both see the same instance.
            /// </summary>
            public App(Activity startContext, AndroidAppLifecycleService lifecycle) : base(startContext, lifecycle, lifecycle) { }

            /// <summary>
            /// Every call on the system info helper goes through Stub's dispatch, and no answers
            /// are registered for it here.
            /// </summary>
            protected override ISystemInfoHelper CreateSystemInfoHelper() => DispatchProxy.Create<ISystemInfoHelper, Stub>();

            // No screen of this app is shown, so the tests' own thread is the UI thread.
            protected override IUIThreadInvoker CreateUIThreadInvoker() => new CommonDroid.UIThread();
        }

        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode builds the app once per process, on the
        /// first read of Value, even if tests touch it concurrently.
        /// </summary>
        private static readonly Lazy<ICoreApp> Norravia = new Lazy<ICoreApp>(() =>
        {
            var coreApp = new CoreApp();
            // The start context is a fresh Activity, and both logs are NullAppLog, so nothing this
            // app logs reaches the test output.
            coreApp.InitializeApp(new App(new Activity(), new AndroidAppLifecycleService(new NullAppLog())), new NullAppLog());
            return coreApp;
        });

        /// <summary>
        /// This subclass exists only to reach the protected GetViewType from the tests.
        /// </summary>
        private sealed class Presenter : NorraviaAppPresenterDroid
        {
            public Presenter(ICoreApp coreApp) : base(coreApp, new NullAppLog()) { }
            public Type ViewTypeOf(IViewModel viewModel) => GetViewType(viewModel);
        }

        /// <summary>Android's launch of Norravia's launcher activity with this intent.</summary>
        private static void Launch(Action<Intent> intentSetup)
        {
            // An explicit intent for MainActivity; the caller's setup adds extras and data before
            // the start.
            var intent = new Intent(Application.Context, typeof(MainActivity));
            intentSetup(intent);
            // The assertions after each Launch read the app's state as soon as this call returns,
            // so they depend on the launch handing its data over before StartActivity returns.
            Application.Context.StartActivity(intent);
        }

        /// <summary>
        /// The cast goes through object because T and Stub aren't statically related. With answers
        /// left null, no replies are registered and the proxy answers through Stub alone.
        /// </summary>
        private static T Proxy<T>(Action<Stub> answers = null)
        {
            var proxy = DispatchProxy.Create<T, Stub>();
            answers?.Invoke((Stub)(object)proxy);
            return proxy;
        }

        // The launcher hands what it was started with to the process's app, whichever app that is
        // (the test head's here, as one process keeps one).
        [Fact]
        public async Task TheLauncher_HandsOnTheReminderAndShortcutItWasStartedWith_AndLinksOfTheKnownHostsOnly()
        {
            // This core app belongs to the test head's activity, not to the shared Norravia
            // instance.
            var coreApp = await CoreDroid.TestMainActivity.Start();
            var date = new DateTime(2030, 1, 29, 8, 0, 0);
            Launch(intent =>
            {
                intent.PutExtra("TicketId", "T1");
                // The date travels as its Ticks in a long extra, so the reminder read back must
                // rebuild the same DateTime from those ticks.
                intent.PutExtra("NotificationDateId", date.Ticks);
                intent.PutExtra("Message", "Expires soon");
                intent.PutExtra("ShortcutTypeIdentifier", "SingleTicket");
                intent.SetData(Android.Net.Uri.Parse("ralranor://buy_tickets/product?id=7"));
            });
            var reminder = coreApp.NotificationItem;
            // The tuple compares id, date and message in one assertion.
            Assert.Equal(("T1", date, "Expires soon"), (reminder.Id, reminder.Date, reminder.Message));
            Assert.Equal("SingleTicket", coreApp.SelectedShortcutTypeId);
            Assert.Equal("ralranor://buy_tickets/product?id=7", coreApp.DeepLink);

            // A launch without a reminder keeps the stored one, and one without a shortcut clears it.
            Launch(intent => intent.SetData(Android.Net.Uri.Parse("https://ticketapp-sso.transit-operator.example/wallet")));
            // Same, not Equal: the stored reminder object itself must survive a launch that
            // carries no reminder extras.
            Assert.Same(reminder, coreApp.NotificationItem);
            Assert.Null(coreApp.SelectedShortcutTypeId);
            Assert.Equal("https://ticketapp-sso.transit-operator.example/wallet", coreApp.DeepLink);

            Launch(intent => intent.SetData(Android.Net.Uri.Parse("https://www.transit-operator.example/search")));
            Assert.Equal("https://www.transit-operator.example/search", coreApp.DeepLink);
            // A link whose host isn't known is ignored, so DeepLink still holds the previous
            // accepted link rather than null.
            Launch(intent => intent.SetData(Android.Net.Uri.Parse("https://ticketapp-sso.other.example/wallet")));
            Assert.Equal("https://www.transit-operator.example/search", coreApp.DeepLink);

            // Each launch starts the app again without being awaited (as Android's launcher does);
            // this lets those starts show their screens before the next test.
            await Task.Delay(500);
        }

        [Fact]
        public void ThePresenter_ShowsNorraviasScreensInTheirViewsAndLayouts_AndPicksTheRowsByTheirRules()
        {
            var presenter = new Presenter(Norravia.Value);

            // With no answer registered, the RedirectExternal getter yields the proxy's default
            // reply and the plain progress view is picked. Answering get_RedirectExternal with
            // true (the getter's method name as DispatchProxy sees it) selects the redirect view
            // instead.
            Assert.Equal(typeof(NorraviaCommandProgressView), presenter.ViewTypeOf(Proxy<ICommandProgressViewModel>()));
            Assert.Equal(typeof(NorraviaCommandProgressViewRedirectSupported),
                presenter.ViewTypeOf(Proxy<ICommandProgressViewModel>(stub => stub.Answers["get_RedirectExternal"] = _ => true)));
            // Compared by name, since the view type itself isn't referenced here.
            Assert.Equal("NorraviaMainView", presenter.ViewTypeOf(Proxy<IMainViewModel>()).Name);
            Assert.Equal(Droid.Layout.layout_norravia_main_activity, presenter.GetActivityLayout(Proxy<IMyNorraviaViewModel>()));
            Assert.Equal(Droid.Layout.layout_onboarding_default_activity_2, presenter.GetActivityLayout(Proxy<ISecondOnboardingViewModel>()));
            Assert.IsType<NorraviaWalletView>(presenter.CreateFragment(Proxy<INorraviaWalletViewModel>()));

            // Only the Google Pay info row and the pay methods screen's rows have rows of their own;
            // the others keep the common ones.
            Assert.Equal(Droid.Layout.single_ticket_history_item, presenter.GetListItemResource(null, new TicketInfoDialogModel("SaveToGooglePay", "Save")));
            Assert.Equal(CommonRes.Layout.dialog_item_ticket_info, presenter.GetListItemResource(null, new TicketInfoDialogModel("Invoice", "Invoice")));
            // The pay method row depends on the screen passed: with an IPayMethodsViewModel it is
            // the icon-below row, and with null it is the common row.
            Assert.Equal(Droid.Layout.listitem_pay_method_icon_below, presenter.GetListItemResource(Proxy<IPayMethodsViewModel>(), new PayMethodModel()));
            Assert.Equal(CommonRes.Layout.list_item_pay_method, presenter.GetListItemResource(null, new PayMethodModel()));
            // The switch row turns on HasHtmlContent: true picks the common switch layout, false
            // picks Norravia's own.
            Assert.Equal(Droid.Layout.list_item_switch_common, presenter.GetListItemResource(null, new StyledSwitchMenuItem { HasHtmlContent = true }));
            Assert.Equal(Droid.Layout.ListItemSwitchNorravia, presenter.GetListItemResource(null, new StyledSwitchMenuItem()));
        }

        // A Google Pay check-out asks the merchant of the system the app is configured for.
        [Fact]
        public void GooglePay_HasAMerchantForTheConfiguredTargetSystem()
        {
            Assert.False(string.IsNullOrEmpty(Norravia.Value.GetService<GooglePayConfig>().GetMerchantId()));
        }

        // A ticket's reminder is scheduled for its date; when it goes off, the notification shown
        // opens Norravia's notification activity with the ticket and the date.
        [Fact]
        public async Task ATicketsReminder_GoesOffAtItsDate_AndItsTapOpensTheNotificationActivityWithTheTicket()
        {
            var date = new DateTime(2030, 1, 29, 8, 0, 0);
            // The reminder is given the long-term tickets channel, which is checked again on the
            // posted notification.
            await Norravia.Value.GetService<INotificationService>().AddNotifications(new List<INotificationItem>
            {
                new NotificationItem("T7", date, "norravia_notification_icon", "Monthly ticket", "Expires soon", null)
                {
                    ChannelId = NorraviaNotificationHelper.LongTermTicketsChannelId
                }
            });

            // Alarms maps each pending intent to its trigger time in Unix milliseconds.
            var alarms = ((AlarmManager)Application.Context.GetSystemService(Context.AlarmService)).Alarms;
            // Single fails if no alarm, or more than one, carries ticket T7, including any alarm
            // left behind by another test on the shared app.
            var alarm = alarms.Keys.Single(pending => pending.Intent.GetStringExtra("TicketId") == "T7");
            // The date has an unspecified Kind, so DateTimeOffset applies the local offset; the
            // alarm must therefore be set for 8:00 local time.
            Assert.Equal(new DateTimeOffset(date).ToUnixTimeMilliseconds(), alarms[alarm]);

            // The receiver is called directly, as though the alarm had gone off.
            new NotificationAlarmReceiver().OnReceive(Application.Context, alarm.Intent);
            // Posted is keyed by notification id, which is derived from the ticket id through
            // TextToNumber.
            var shown = ((NotificationManager)Application.Context.GetSystemService(Context.NotificationService))
                .Posted[NotificationHelper.TextToNumber("T7")];
            Assert.Equal(("Monthly ticket", "Expires soon", NorraviaNotificationHelper.LongTermTicketsChannelId), (shown.Title, shown.Text, shown.ChannelId));
            var tap = shown.ContentIntent.Intent;
            // A tap intent without a component gives null here and fails the comparison.
            Assert.Equal(typeof(NotificationActivity).FullName, tap.Component?.ClassName);
            // GetLongExtra returns the default 0 when the date extra is missing, which cannot
            // match the date's ticks.
            Assert.Equal(("T7", date.Ticks), (tap.GetStringExtra("TicketId"), tap.GetLongExtra("NotificationDateId", 0)));
        }

        // The bundled texts hold every key that the code reads: the shared keys, Norravia's and
        // Dordalio's, and the country names built from the country codes.
        [Fact]
        public void TheBundledTexts_HoldEveryKeyTheCodeReads()
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", "raw", "resources_textresources.json");
            // The resource ids go into a set, so each key lookup below is a set lookup.
            var ids = JObject.Parse(File.ReadAllText(file))["Resources"].Select(r => (string)r["Id"]).ToHashSet();
            // GetFields returns the public fields of each text class, and GetValue(null) reads
            // them as static ITextResource values. Each CountryCode name becomes a key with the
            // COUNTRY_ prefix.
            var keys = new[] { typeof(Ralranor.App.Module.Ticketing.Text), typeof(Ralranor.App.Norravia.NorraviaText), typeof(Ralranor.App.Dordalio.DordalioText) }
                .SelectMany(type => type.GetFields()).Select(field => ((ITextResource)field.GetValue(null)).Key)
                .Concat(Enum.GetNames(typeof(CountryCode)).Select(code => "COUNTRY_" + code));
            // Asserting on the missing keys themselves makes a failure list exactly the keys the
            // file lacks.
            Assert.Empty(keys.Where(key => !ids.Contains(key)));
        }

        // The check-out dialog shows each option's text in its row, and a tap on a row
        // chooses that option.
        [Fact]
        public async Task TheCheckOutDialog_ShowsEachOptionsText_AndATapChoosesIt()
        {
            var coreApp = Norravia.Value;
            // Each option's CheckOutType is cast from its index, 0 and 1.
            var options = new[] { "Continue with your account", "Pay with PayPal" }
                .Select((text, i) => new SingleCheckOutTypeModel(text, (CheckOutType)i, true, true, null)).ToList();
            var vm = new CheckOutOverviewViewModel(coreApp);
            vm.Setup(new CheckOutOverviewViewModelConfig(), options.Select(o => (Ralranor.App.Core.Menus.MenuItem)new SingleCheckOutTypeMenuItem(coreApp, o)).ToList());

            // The screen is inflated from the layout the presenter maps for this view model, then
            // bound with no item, the way an activity would bind it.
            var layout = coreApp.GetService<IAndroidPresenter>().GetActivityLayout(vm);
            var screen = (ViewGroup)LayoutInflater.From(new Activity()).Inflate(layout, null, false);
            var bindings = coreApp.GetService<IBindingManager>();
            bindings.CreateBindings(ViewHierarchyWalker.FindAllViewsWithBindings(screen));
            bindings.ReBindAll(vm, null);

            // Rows are the current children of every RecyclerView in the screen, so only rows the
            // list has actually laid out are counted.
            var rows = FindAll<Ralranor.App.Core.Droid.Widget.RecyclerView>(screen).SelectMany(list => Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt)).ToList();
            // Each row must hold exactly one TextView, and the rows' texts must match the options
            // in their order.
            Assert.Equal(options.Select(o => o.DescriptionText), rows.Select(row => FindAll<TextView>(row).Single().Text));
            // The tap's command completes asynchronously, so SelectedType is polled every 100 ms
            // for up to about five seconds.
            rows[1].PerformClick();
            for (var i = 0; i < 50 && vm.SelectedType == null; i++)
                await Task.Delay(100);
            // Same: the chosen option must be the model instance passed in, not a copy of it.
            Assert.Same(options[1], vm.SelectedType);
        }

        // The ticket history's rows and an entry's screen show what their items hold: no
        // blank label, and no control whose tap runs nothing.
        [Fact]
        public void TheTicketHistory_RowsAndAnEntry_ShowNoBlankLabel_AndNoDeadControl()
        {
            var coreApp = Norravia.Value;
            var presenter = coreApp.GetService<IAndroidPresenter>();
            var bindings = coreApp.GetService<IBindingManager>();
            var layout = new CommonLayoutData { TariffProductName = "Single ticket", TicketId = "1001-1-1", Price = 320, CurrencyCode = "EUR",
                ValidFrom = DateTime.Today, ValidTo = DateTime.Today.AddHours(2), PurchaseDate = DateTime.Today };
            var ticket = new TicketHistoryModel(coreApp, new WalletItem(DateTime.Today, layout) { OrderNumber = 1001, GattungsId = "EF" },
                coreApp.GetService<Ralranor.App.Module.TicketingApp.ProductService.ITicketItemHelper>(), coreApp.GetService<IResourcesCacheService>());
            // The entry view model comes from the container, and the ticket is set through the
            // concrete type because the interface doesn't expose a setter.
            var entry = coreApp.GetService<ISingleTicketHistoryViewModel>();
            ((SingleTicketHistoryViewModel)entry).Ticket = ticket;

            // Inflates a layout, creates its bindings and binds the view model and item, giving
            // the view as a screen or a list row would show it.
            ViewGroup Bound(int layoutId, object viewModel, object item)
            {
                var view = (ViewGroup)LayoutInflater.From(new Activity()).Inflate(layoutId, null, false);
                bindings.CreateBindings(ViewHierarchyWalker.FindAllViewsWithBindings(view));
                bindings.ReBindAll((System.ComponentModel.INotifyPropertyChanged)viewModel, item);
                return view;
            }

            var entryScreen = Bound(presenter.GetActivityLayout(entry), entry, null);
            // The entry's detail rows (its label-value list) show under the header.
            Assert.Superset(new HashSet<string> { "Price", ticket.PriceString, "ID number", "1001-1-1", "Order number", "1001" }, FindAll<TextView>(entryScreen).Select(text => text.Text).ToHashSet());
            var header = new TicketHistoryGroupHeaderItem(coreApp) { Title = "December 2026" };
            // The check covers three views: the ticket's history row, a month header row and the
            // entry screen.
            foreach (var screen in new[] { Bound(presenter.GetListItemResource(null, ticket), null, ticket), Bound(presenter.GetListItemResource(null, header), null, header), entryScreen })
                Assert.DoesNotContain(FindAll<TextView>(screen), text => text.Visibility == ViewStates.Visible && string.IsNullOrEmpty(text.Text));
            // Binding specs sit in each view's Tag, separated by ';'. Only click commands bound to
            // the view model, not to an item, are kept, and the third ':' segment is their
            // property path.
            var commands = FindAll<View>(entryScreen).SelectMany(view => (view.Tag?.ToString() ?? "").Split(';'))
                .Where(binding => binding.StartsWith("Command:Click:") && !binding.Contains(":Item")).Select(binding => binding.Split(':')[2]);
            // Each path is walked by reflection from the entry. For example,
            // "BuyAgainButton.ButtonCommand" reads entry.BuyAgainButton and then its
            // ButtonCommand, and a null at any step or an unknown property fails the test.
            Assert.DoesNotContain(commands, path => path.Split('.').Aggregate((object)entry, (owner, name) => owner?.GetType().GetProperty(name)?.GetValue(owner)) == null);
        }

        /// <summary>
        /// Searches depth-first in pre-order: the view itself first, then each child's subtree in
        /// child order.
        /// </summary>
        private static IEnumerable<T> FindAll<T>(View view) where T : View =>
            (view is T found ? new[] { found } : Enumerable.Empty<T>())
                .Concat(view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => FindAll<T>(group.GetChildAt(i))) : Enumerable.Empty<T>());
    }
}
