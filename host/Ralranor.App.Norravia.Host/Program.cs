using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.Navigation;
using Ralranor.App.Core.Droid.Architecture;

// The installed package's version name, as its manifest gives it.
[assembly: System.Reflection.AssemblyInformationalVersion("1.0.0")]

namespace Ralranor.App.Norravia.Host
{
    /// <summary>
    /// Plays Android's part for Norravia: launches its launcher activity as Android's launcher does,
    /// prints each screen the program shows, and acts on it as a user would, line by line from
    /// standard input (tap ID, type ID TEXT, page ID N as a swipe to a pager's
    /// page N, back, quit). Everything in between is the program's own.
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            string Option(string name) => Array.IndexOf(args, name) is var i && i >= 0 && i + 1 < args.Length ? args[i + 1] : null;

            // The app's own data folder, its home as Android gives each app one: its documents
            // (the key-value database) and local application data (the package's databases).
            var data = Path.GetFullPath(Option("--data") ?? Path.Combine(Path.GetTempPath(), "ralranor-norravia"));
            Environment.SetEnvironmentVariable("HOME", data);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify));
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify));
            Directory.SetCurrentDirectory(data);
            // Android has the code pages built in.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            var screens = new Screens();
            ((Application)Application.Context).RegisterActivityLifecycleCallbacks(screens);

            // The launcher's intent, with what an app shortcut, a link or a ticket's reminder adds.
            var intent = new Intent(Application.Context, typeof(Droid.MainActivity)).SetAction(Intent.ActionMain);
            if (Option("--shortcut") is string shortcut)
                intent.PutExtra("ShortcutTypeIdentifier", shortcut);
            if (Option("--link") is string link)
                intent.SetAction(Intent.ActionView).SetData(Android.Net.Uri.Parse(link));
            if (Option("--reminder") is string ticketId)
                intent.PutExtra("TicketId", ticketId);

            // The device's display, which a window fills: a phone's 360 x 640 dp at density 1 (nothing is drawn).
            Android.Content.Res.Resources.System.DisplayMetrics.WidthPixels = 360;
            Android.Content.Res.Resources.System.DisplayMetrics.HeightPixels = 640;

            // The device's position (--location LAT,LON): its location is on, GPS and network give that fix.
            if (Option("--location") is string position)
            {
                var at = position.Split(',').Select(n => double.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                var locations = (Android.Locations.LocationManager)Application.Context.GetSystemService(Context.LocationService);
                foreach (var provider in new[] { Android.Locations.LocationManager.GpsProvider, Android.Locations.LocationManager.NetworkProvider })
                {
                    locations.EnabledProviders.Add(provider);
                    locations.LastKnown[provider] = new Android.Locations.Location(provider) { Latitude = at[0], Longitude = at[1], Accuracy = 5, Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
                }
            }

            Application.Context.StartActivity(intent);

            // The start runs on until its screens are answered (a consent screen waits for the user).
            var start = CoreMainActivity.CoreApp.InitializationTcs.Task;
            Console.WriteLine(await screens.Settle(() => !start.IsCompleted && screens.Top is Droid.MainActivity));
            Console.Write(HandedOver());
            if (start.IsFaulted)
            {
                Console.WriteLine("The app did not start: " + start.Exception.InnerException);
                return 1;
            }
            for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
            {
                var words = line.Trim().Split(' ', 3);
                try
                {
                    screens.Act(words[0], words.Length > 1 ? words[1] : null, words.Length > 2 ? words[2] : "");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("! " + ex.Message);
                }

                Console.WriteLine(await screens.Settle());
                Console.Write(HandedOver());
                if (screens.Top == null)
                    break;
            }

            return 0;
        }

        /// <summary>
        /// What the program handed over to other apps since the last screen: a mail (its recipients,
        /// subject and attachments), a link for the browser or the store.
        /// </summary>
        private static string HandedOver()
        {
            lock (Context.HandedOver)
            {
                var handed = string.Concat(Context.HandedOver.Select(intent => $"== handed to Android: {intent.Action} {intent.Data}"
                    + (intent.GetStringArrayExtra(Intent.ExtraEmail) is string[] to ? $" to {string.Join(", ", to)}" : "")
                    + (intent.GetStringExtra(Intent.ExtraSubject) is string subject ? $" \"{subject}\"" : "")
                    + (Attached(intent) is { Length: > 0 } attached ? $" attached {string.Join(", ", attached.Select(a => a.ToString()))}" : "") + "\n"));
                Context.HandedOver.Clear();
                return handed;
            }
        }

        /// <summary>What a send intent carries in its stream extra: one content address, or a list of them.</summary>
        private static Android.OS.IParcelable[] Attached(Intent intent) =>
            intent.GetParcelableArrayListExtra(Intent.ExtraStream)?.ToArray()
            ?? (intent.GetParcelableExtra(Intent.ExtraStream) is Android.OS.IParcelable one ? new[] { one } : null);

        /// <summary>The activity on top, as Android's lifecycle tells it, and the user's part on it.</summary>
        private sealed class Screens : Java.Lang.Object, Application.IActivityLifecycleCallbacks
        {
            public Activity Top { get; private set; }

            public void OnActivityResumed(Activity activity) => Top = activity;

            public void OnActivityDestroyed(Activity activity)
            {
                if (Top == activity)
                    Top = null;
            }

            public void OnActivityCreated(Activity activity, Bundle savedInstanceState) { }
            public void OnActivityPaused(Activity activity) { }
            public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }
            public void OnActivityStarted(Activity activity) { }
            public void OnActivityStopped(Activity activity) { }

            /// <summary>
            /// The screen once the program has stopped changing it for a second (its commands run on
            /// their own tasks), or has been busy for two minutes, the web API's time-out.
            /// </summary>
            public async Task<string> Settle(Func<bool> busy = null)
            {
                string shown = Frame();
                for (int wait = 0, same = 0; wait < 400 && (same < 4 || busy?.Invoke() == true); wait++)
                {
                    await Task.Delay(300);
                    var frame = Frame();
                    same = frame == shown ? same + 1 : 0;
                    shown = frame;
                }

                return shown;
            }

            /// <summary>Android draws a frame of the screen on top (its layout pass), which the host then prints.</summary>
            private string Frame()
            {
                Top?.Window.PerformTraversals();
                return Print();
            }

            public void Act(string action, string id, string text)
            {
                var dialog = Dialog();
                if (action == "back")
                {
                    if (dialog != null)
                        dialog.Cancel();
                    else if (Top is AndroidX.Activity.ComponentActivity component)
                        component.OnBackPressedDispatcher.OnBackPressed();
                    else
                        Top?.OnBackPressed();
                    return;
                }

                // A picker dialog's value, as the user sets it in its picker: type date 2026-12-24, type time 09:30.
                if (action == "type" && id == "date" && dialog is DatePickerDialog datePicker)
                {
                    var date = DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                    datePicker.DatePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
                    return;
                }

                if (action == "type" && id == "time" && dialog is TimePickerDialog timePicker)
                {
                    var time = TimeSpan.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                    timePicker.UpdateTime(time.Hours, time.Minutes);
                    return;
                }

                var (view, index) = Find(dialog, id) ?? throw new ArgumentException($"no view {id} on this screen");
                if (action == "tap" && view is NavigationBarView bar)
                    bar.SelectedItemId = bar.Menu.GetItem(index).ItemId;
                else if (action == "tap" && view.Enabled)
                    view.PerformClick();
                else if (action == "tap")
                    return; // a disabled view takes no tap, as on a phone
                else if (action == "pull")
                    Pull(view);
                else if (action == "type" && view is TextView field)
                    field.Text = text;
                else if (action == "page" && view is AndroidX.ViewPager2.Widget.ViewPager2 pager)
                    pager.CurrentItem = int.Parse(text);
                else
                    throw new ArgumentException("tap ID, type ID TEXT, page ID N, back or quit");
            }

            /// <summary>pull ID: the user's finger drawn down the view from its top (a pull to refresh).</summary>
            private static void Pull(View view)
            {
                foreach (var (motion, y) in new[] { (MotionEventActions.Down, 0f), (MotionEventActions.Move, 400f), (MotionEventActions.Up, 400f) })
                    view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, motion, 0, y, 0));
            }

            /// <summary>The dialog on top, which takes the user's taps while it shows.</summary>
            private static Dialog Dialog()
            {
                lock (Android.App.Dialog.Showing)
                    return Android.App.Dialog.Showing.LastOrDefault();
            }

            private static readonly (DialogButtonType Type, string Name)[] Buttons =
                { (DialogButtonType.Positive, "positive"), (DialogButtonType.Negative, "negative"), (DialogButtonType.Neutral, "neutral") };

            /// <summary>The view a reference names: ID, or ID/n for the n-th view of that name (a list's rows, a bar's tabs).</summary>
            private (View, int)? Find(Dialog dialog, string reference)
            {
                var parts = (reference ?? "").Split('/');
                var index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
                if (dialog is AlertDialog alert)
                    return Buttons.Where(b => b.Name == parts[0]).Select(b => alert.GetButton((int)b.Type)).FirstOrDefault(b => b != null) is View button ? (button, 0) : null;
                var views = Shown(Top?.Window.DecorView).Where(v => Reference(v) == parts[0]).ToList();
                return views.Count == 0 ? null : views[0] is NavigationBarView ? (views[0], index) : index < views.Count ? (views[index], 0) : null;
            }

            /// <summary>The shown views: those visible, of the pages and lists that show.</summary>
            private static IEnumerable<View> Shown(View view)
            {
                if (view == null || view.Visibility != ViewStates.Visible)
                    yield break;
                yield return view;
                for (var i = 0; i < ((view as ViewGroup)?.ChildCount ?? 0); i++)
                    foreach (var child in Shown(((ViewGroup)view).GetChildAt(i)))
                        yield return child;
            }

            /// <summary>
            /// A view's id; for a view without one, what it binds: the command it runs, else for a
            /// text the first property it shows (its tag "OneWay:Text:Title;Command:Click:SaveCommand").
            /// </summary>
            private static string Reference(View view)
            {
                try
                {
                    if (view.Id != View.NoId)
                        return view.Resources.GetResourceEntryName(view.Id);
                }
                catch (Android.Content.Res.Resources.NotFoundException)
                {
                    // an id the code generated
                }

                // a text that the code made in a bound view (a label-value list's rows) goes by what that view binds
                if (view is TextView && view.Tag == null && view.Parent is View { Tag: not null } owner)
                    return owner.Tag.ToString().Split(';')[0].Split(':').Last();
                var bindings = view.Tag?.ToString().Split(';').Select(b => b.Split(':')).Where(b => b.Length > 2).ToList();
                return bindings?.FirstOrDefault(b => b[0] == "Command")?[2] ?? (view is TextView ? bindings?.FirstOrDefault()?[2] : null);
            }

            private static string ViewModelOf(object view) => view.GetType().GetProperty("ViewModel")?.GetValue(view)?.GetType().Name ?? "-";

            /// <summary>
            /// The activity with its view model, then each shown view that the code looks up or binds
            /// (its reference, class and text), under the fragment whose view it is; then a dialog
            /// that shows, with its buttons.
            /// </summary>
            private string Print()
            {
                var top = Top;
                if (top == null)
                    return "== no screen: the app was left";
                var fragments = new Dictionary<View, Fragment>();
                void Collect(FragmentManager manager)
                {
                    foreach (var fragment in manager?.Fragments ?? Array.Empty<Fragment>())
                    {
                        if (fragment.View != null)
                            fragments[fragment.View] = fragment;
                        Collect(fragment.ChildFragmentManager);
                    }
                }

                Collect((top as FragmentActivity)?.SupportFragmentManager);
                var screen = new StringBuilder($"== {top.GetType().Name} (activity), view model {ViewModelOf(top)}\n");
                var seen = new Dictionary<string, int>();
                void Walk(View view, string indent)
                {
                    if (view == null || view.Visibility != ViewStates.Visible)
                        return;
                    if (fragments.TryGetValue(view, out var fragment))
                    {
                        screen.Append($"{indent}-- {fragment.GetType().Name} (fragment), view model {ViewModelOf(fragment)}\n");
                        indent += "  ";
                    }

                    if (Reference(view) is string name)
                    {
                        var reference = (seen[name] = seen.GetValueOrDefault(name, -1) + 1) == 0 ? name : $"{name}/{seen[name]}";
                        screen.Append($"{indent}  {reference} ({view.GetType().Name}){(view is TextView text ? $" \"{text.Text}\"" : view is AndroidX.AppCompat.Widget.Toolbar toolbar ? $" \"{toolbar.Title}\"" : "")}{(view is CompoundButton check ? (check.Checked ? " on" : " off") : "")}{(view.Enabled ? "" : " disabled")}\n");
                        for (var i = 0; view is NavigationBarView bar && i < bar.Menu.Size(); i++)
                            screen.Append($"{indent}  {reference}/{i} (tab) \"{bar.Menu.GetItem(i).TitleFormatted}\"{(bar.Menu.GetItem(i).IsChecked ? " *" : "")}\n");
                    }

                    for (var i = 0; i < ((view as ViewGroup)?.ChildCount ?? 0); i++)
                        Walk(((ViewGroup)view).GetChildAt(i), indent);
                }

                Walk(top.Window.DecorView, "");
                if (Dialog() is AlertDialog alert)
                {
                    screen.Append(alert is AndroidX.AppCompat.App.AlertDialog built ? $"== dialog \"{(built.CustomTitle as TextView)?.Text}\": \"{built.Message}\"\n" : $"== dialog {alert.GetType().Name}\n");
                    if (alert is DatePickerDialog datePicker)
                        screen.Append($"  date (DatePicker) \"{datePicker.DatePicker.DateTime:yyyy-MM-dd}\"\n");
                    if (alert is TimePickerDialog timePicker)
                        screen.Append($"  time (TimePicker) \"{timePicker.Hour:00}:{timePicker.Minute:00}\"\n");
                    if (alert is AndroidX.Core.App.PermissionRequestDialog prompt)
                        screen.Append($"  permissions \"{string.Join(", ", prompt.Permissions)}\"\n");
                    foreach (var (type, name) in Buttons)
                        if (alert.GetButton((int)type) is Button button)
                            screen.Append($"  {name} (Button) \"{button.Text}\"\n");
                }
                else if (Dialog() is Dialog dialog)
                    screen.Append($"== dialog {dialog.GetType().Name}\n");

                return screen.ToString();
            }
        }
    }
}
