/*
 * Drives the Android core layer through a started test activity. It covers the presenter showing
 * and binding the first screen, dialogs stacked and dismissed from pool threads, the presenter's
 * choice of layout and fragment by view-model type, the Android type converters and the permission
 * helper. Most tests call TestMainActivity.Start and then reach the presenter, the start command
 * and other services through the returned core app. Dialogs a test opens on that presenter are
 * dismissed before it ends. The permission test changes static package and SDK state and restores
 * it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Android;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Adapter;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Services;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Sqlite;
using Xunit;
using Permission = Ralranor.App.Core.Contracts.Permission;

namespace Ralranor.Tests.CoreDroid
{
    public class CoreDroidTests
    {
        /// <summary>
        /// Derives from TestViewModel, so it matches both the TestViewModel layout association and
        /// its own fragment factory; the test can then see that the closest match wins over the
        /// base one.
        /// </summary>
        private class PageViewModel : TestViewModel
        {
            public PageViewModel(ICoreApp coreApp) : base(coreApp) { }
        }

        /// <summary>
        /// Derives from ViewModel and not from TestViewModel, so only the associations made for
        /// IViewModel fit it.
        /// </summary>
        private class OtherViewModel : ViewModel
        {
            public OtherViewModel(ICoreApp coreApp) : base(coreApp) { }
        }

        /// <summary>
        /// A fragment type of its own, so an assertion can tell the PageViewModel factory's result
        /// from the plain Fragment that the IViewModel factory gives.
        /// </summary>
        private class TestPage : Fragment { }

        [Fact]
        public async Task TheStart_ShowsTheFirstScreen_BoundToItsViewModel_AndAClickRunsTheBoundCommand()
        {
            // Every service call below goes through the core app that the started activity
            // returns.
            var coreApp = await TestMainActivity.Start();

            // Other tests may have covered the first screen since the app started: the start
            // command shows it again on top.
            await coreApp.GetService<IAppStartCommand>().Execute();
            var presenter = coreApp.GetService<IPresenter>();
            // After the start command, the main presentation's platform view must be the generic
            // activity, and its view model the TestViewModel whose Title is bound to the title
            // text view.
            var screen = Assert.IsType<GenericViewModelActivity>(presenter.MainPresentation.PlatformView);
            var viewModel = Assert.IsType<TestViewModel>(presenter.MainViewModel);
            var title = screen.FindViewById<TextView>(Resource.Id.title);
            Assert.Equal("Tickets", title.Text);

            // The text view changes at once when Title is set after binding, so the binding
            // follows property changes rather than copying the value a single time.
            viewModel.Title = "Wallet";
            Assert.Equal("Wallet", title.Text);

            // The click runs the bound command, which completes Saved's task later, so the test
            // waits up to five seconds for it instead of asserting right away.
            screen.FindViewById<Button>(Resource.Id.save).PerformClick();
            Assert.True(await viewModel.Saved.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        }

        // Change PIN (Ralranor.App.Common's PIN service) waits, blocking, for its next dialog right after the PIN
        // check's dialog: what waited for a dialog goes on once the presenter has dismissed it.
        [Fact]
        public async Task ADialogsCaller_GoesOnOnceThePresenterDismissedIt_AndCanWaitThereForTheNextDialog()
        {
            var coreApp = await TestMainActivity.Start();
            var presenter = coreApp.GetService<IPresenter>();
            var check = new TestViewModel(coreApp) { Title = "Current PIN" };
            var next = new TestViewModel(coreApp) { Title = "New PIN" };
            // Off the test's own synchronization context, as in the app.
            var nextShown = Task.Run(() => presenter.PresentDialogAsync(check)).ContinueWith(
                _ => Task.Run(() => presenter.PresentNonBlockingDialogAsync(next)).Wait(TimeSpan.FromSeconds(5)), TaskContinuationOptions.ExecuteSynchronously);

            // The user answers the dialog once it shows.
            await Task.Delay(300);
            // The delay gives the check dialog time to show. Dismissing it from a pool thread
            // returns true and lets PresentDialogAsync(check) finish. Its continuation then
            // presents next on another pool thread and blocks on it for at most five seconds.
            // nextShown is therefore true only if next was shown in time.
            Assert.True(await Task.Run(() => presenter.DismissDialogAsync(check)));
            Assert.True(await nextShown);
            Assert.Same(next, presenter.TopPresentation.ViewModel);
            // Taking next off again leaves the presenter without this test's dialogs.
            await presenter.DismissDialogAsync(next);
        }

        // Closing the top one of three dialogs hands the app the dialog now on top, not the lowest one.
        [Fact]
        public async Task DismissingTheTopDialog_MakesTheDialogBeneathItTheAppsContext()
        {
            var coreApp = await TestMainActivity.Start();
            var presenter = coreApp.GetService<IPresenter>();
            // Three dialogs are stacked in this order; each is awaited before the next, so Map
            // ends on top and Zones at the bottom.
            var dialogs = new[] { "Zones", "Stations", "Map" }.Select(title => new TestViewModel(coreApp) { Title = title }).ToArray();
            foreach (var dialog in dialogs)
            {
                await Task.Run(() => presenter.PresentNonBlockingDialogAsync(dialog));
            }

            // Map is dismissed, which must leave Stations on top. The app's current Android
            // context must then be Stations' platform view and not Zones'.
            Assert.True(await Task.Run(() => presenter.DismissDialogAsync(dialogs[2])));
            Assert.Same(dialogs[1], presenter.TopPresentation.ViewModel);
            Assert.Same(presenter.TopPresentation.PlatformView, ((IAndroidApp)coreApp.Current).Context);
            await Task.Run(() => presenter.DismissDialogAsync(dialogs[0]));
        }

        [Fact]
        public async Task ThePresenter_ChoosesTheClosestLayoutAndFragment_AndATabWithoutFactoryGetsTheGenericFragment()
        {
            var coreApp = await TestMainActivity.Start();
            // A fresh presenter, so the associations added here stay apart from the presenter the
            // app registered.
            var presenter = new AndroidPresenter(coreApp, new NullAppLog());
            presenter.AddModelToGenericViewAssociation<IViewModel>(1);
            presenter.AddModelToGenericViewAssociation<TestViewModel>(2);
            presenter.AddModelToFragmentFactoryAssociation<IViewModel, Fragment>(_ => new Fragment());
            presenter.AddModelToFragmentFactoryAssociation<PageViewModel, TestPage>(_ => new TestPage());

            // PageViewModel matches both layout tags. The TestViewModel tag (2) is the closer base
            // and wins over the IViewModel tag (1); OtherViewModel only fits IViewModel and gets
            // 1.
            Assert.Equal(2, presenter.GetActivityLayout(new PageViewModel(coreApp)));
            Assert.Equal(1, presenter.GetActivityLayout(new OtherViewModel(coreApp)));
            Assert.IsType<TestPage>(presenter.CreateFragment(new PageViewModel(coreApp)));
            // TestViewModel has no factory of its own here, so it falls back to the IViewModel
            // factory and gets a plain Fragment.
            Assert.IsType<Fragment>(presenter.CreateFragment(new TestViewModel(coreApp)));

            ((AndroidPresenter)coreApp.GetService<IAndroidPresenter>()).AddModelToFragmentFactoryAssociation<PageViewModel, TestPage>(_ => new TestPage());
            var tabs = new ObservableList<IViewModel> { new PageViewModel(coreApp), new TestViewModel(coreApp) };
            var adapter = new TabPageAdapter(coreApp, tabs, null, null);
            Assert.IsType<TestPage>(adapter.CreateFragment(0));
            // The second tab is a TestViewModel, for which the adapter gives the generic
            // view-model fragment.
            Assert.IsType<GenericViewModelFragment>(adapter.CreateFragment(1));
        }

        [Fact]
        public void TheAndroidConverters_MapVisibilityRoundingAndBytes()
        {
            var converter = new TypeConverter(new NullAppLog());
            // The provider is given null, so the conversions below run without an Android context.
            converter.AddPlatformTypeConverters(new AndroidTypeConverterProvider(null));

            // false maps to Gone and not to Invisible, so a hidden view takes no layout space.
            Assert.Equal(ViewStates.Gone, converter.ConvertType<ViewStates>(false));
            Assert.Equal(ViewStates.Visible, converter.ConvertType<ViewStates>(true));
            Assert.False(converter.ConvertType<bool>(ViewStates.Invisible));
            // The names cross over: the core's Invisible becomes Android's Gone, while Hidden
            // becomes Android's Invisible, the one that keeps its layout space.
            Assert.Equal(ViewStates.Gone, converter.ConvertType<ViewStates>(VisibilityState.Invisible));
            Assert.Equal(ViewStates.Gone, converter.ConvertType<ViewStates>(VisibilityState.Gone));
            Assert.Equal(ViewStates.Invisible, converter.ConvertType<ViewStates>(VisibilityState.Hidden));
            Assert.Equal(ViewStates.Visible, converter.ConvertType<ViewStates>(VisibilityState.Visible));
            // Float to int rounds halves to the even neighbour: 2.5 gives 2 and 3.5 gives 4, not 3
            // and 4.
            Assert.Equal(2, converter.ConvertType<int>(2.5f));
            Assert.Equal(4, converter.ConvertType<int>(3.5f));
            // A byte array converted to a string is read as UTF-8.
            Assert.Equal("Zone AB", converter.ConvertType<string>(Encoding.UTF8.GetBytes("Zone AB")));
            // Any non-empty array yields a Bitmap object; this one reports a density of 0.
            Assert.Equal(0, converter.ConvertType<Bitmap>(new byte[] { 1, 2, 3 }).Density);
        }

        // A ticket whose stored image is empty shows no picture instead of failing its binding.
        [Fact]
        public void TheAndroidConverters_GiveNoBitmapForAnEmptyImage()
        {
            var converter = new TypeConverter(new NullAppLog());
            converter.AddPlatformTypeConverters(new AndroidTypeConverterProvider(null));

            // An empty array yields null rather than a Bitmap.
            Assert.Null(converter.ConvertType<Bitmap>(new byte[0]));
        }

        [Fact]
        public async Task ThePermissionHelper_ReadsImplicitly_AsksLocationTogether_AndCountsOldAndroidNotificationsGranted()
        {
            var coreApp = await TestMainActivity.Start();
            // A new temp subdirectory holds the key-value database, so the helper starts with no
            // stored permission answers.
            var folder = Directory.CreateTempSubdirectory("coredroid").FullName;
            var database = new KeyValueDatabase(new NullAppLog(), System.IO.Path.Combine(folder, "KeyValue.db3"), new List<JsonConverter>());
            var helper = new AndroidPermissionHelper(coreApp, new PermissionDialogConfig(), database,
                DispatchProxy.Create<IFeatureFlags, Stub>(), new AndroidServiceHelper(coreApp));
            // The top screen raises RequestPermissionsResult with the permissions that were asked;
            // asked stays null as long as no system request is made.
            var screen = (IAndroidViewModelActivity)coreApp.GetService<IPresenter>().TopPresentation.PlatformView;
            string[] asked = null;
            EventHandler<PermissionRequestResultEventArgs> onAsked = (sender, args) => asked = args.Permissions;
            screen.RequestPermissionsResult += onAsked;
            try
            {
                // The package's answers are kept in the app's data folder, as Android keeps them.
                PackageManager.DeniedOnce.Clear();
                PackageManager.GrantedPermissions.Clear();
                // Only the camera is granted, and an implicit request reads that state without
                // asking.
                PackageManager.GrantedPermissions.Add(Manifest.Permission.Camera);
                Assert.True((await helper.GrantPermission(Permission.Camera, RequestState.Implicit)).PermissionGranted);
                Assert.Null(asked);
                // PeldaVia's check-in asks for Android's phone call permission.
                PackageManager.GrantedPermissions.Add(Manifest.Permission.CallPhone);
                Assert.True((await helper.GrantPermission(Permission.Callphone, RequestState.Implicit)).PermissionGranted);

                // Android's prompt shows; the user doesn't allow.
                var asking = helper.GrantPermission(Permission.AccessFineLocation, RequestState.Explicit);
                // The explicit request shows the permission dialog; clicking its negative button
                // is the user's refusal.
                Assert.IsType<AndroidX.Core.App.PermissionRequestDialog>(Android.App.Dialog.Showing.Last()).GetButton((int)Android.Content.DialogButtonType.Negative).PerformClick();
                var location = await asking;
                // Fine location is asked together with coarse location in a single request.
                Assert.Equal(new[] { Manifest.Permission.AccessFineLocation, Manifest.Permission.AccessCoarseLocation }, asked);
                Assert.False(location.PermissionGranted);
                // The result reports that the system dialog was shown even though nothing was
                // granted.
                Assert.True(location.ShowedSystemDialog);

                // Location is Android's coarse location; the settings screen's read asks nothing.
                PackageManager.GrantedPermissions.Add(Manifest.Permission.AccessCoarseLocation);
                // Cleared so that a new system request would show up in asked.
                asked = null;
                Assert.True((await helper.GrantPermission(Permission.Location, RequestState.Request)).PermissionGranted);
                Assert.Null(asked);

                asked = null;
                // On Android 12 (S) notifications are not a runtime permission, since
                // POST_NOTIFICATIONS came with API 33. The helper therefore calls it not
                // requestable, yet reports it granted without asking.
                Build.VERSION.SdkInt = BuildVersionCodes.S;
                Assert.False(helper.IsRequestablePermission(Permission.PostNotifications));
                Assert.True((await helper.GrantPermission(Permission.PostNotifications, RequestState.Explicit)).PermissionGranted);
                Assert.Null(asked);
            }
            finally
            {
                // The handler, the SDK level and both static package lists go back to their
                // defaults, so later tests do not inherit this test's grants.
                screen.RequestPermissionsResult -= onAsked;
                Build.VERSION.SdkInt = BuildVersionCodes.UpsideDownCake;
                PackageManager.GrantedPermissions.Clear();
                PackageManager.DeniedOnce.Clear();
            }
        }
    }
}
