/*
 * Publishes a list of items as the app's dynamic launcher shortcuts. Each item becomes a shortcut
 * whose id is its ShortCutType and whose intent opens the configured activity with that type in an
 * extra, so the activity can tell which one was chosen. The current list is kept in Items. Adding
 * replaces both that list and every previously published dynamic shortcut, and removing clears
 * both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Droid.Services.AppShortcuts
{
    /// <summary>
    /// The activity that a shortcut opens.
    /// </summary>
    public class AppShortCutsConfig
    {
        /// <summary>
        /// Must be set before AddShortCuts is called, since each shortcut's intent is built from
        /// this type.
        /// </summary>
        public Type ShortcutActivity { get; set; }
    }

    /// <summary>
    /// The app's shortcuts on the launcher icon. Each opens the configured activity, which finds the
    /// chosen shortcut's type in the intent extra "ShortcutTypeIdentifier".
    /// </summary>
    public class AndroidAppShortCuts : IAppShortCuts
    {
        public const string ShortcutTypeExtra = "ShortcutTypeIdentifier";

        private readonly ICoreApp _coreApp;
        private readonly AppShortCutsConfig _config;

        public AndroidAppShortCuts(ICoreApp coreApp, AppShortCutsConfig config)
        {
            _coreApp = coreApp;
            _config = config;
        }

        public List<IShortCutSingleItem> Items { get; private set; } = new List<IShortCutSingleItem>();

        public void AddShortCuts(List<IShortCutSingleItem> items)
        {
            // A null list is treated as empty, which publishes no shortcuts and so removes the
            // earlier ones.
            Items = items ?? new List<IShortCutSingleItem>();
            var context = Context;
            var shortcuts = Items.Select(item =>
            {
                var intent = new Intent(context, _config.ShortcutActivity);
                intent.SetAction(Intent.ActionMain);
                intent.PutExtra(ShortcutTypeExtra, item.ShortCutType);

                // When SubTitle is null, the long label repeats the title.
                var builder = new ShortcutInfo.Builder(context, item.ShortCutType)
                    .SetShortLabel(item.Title)
                    .SetLongLabel(item.SubTitle ?? item.Title)
                    .SetIntent(intent);
                // GetIdentifier returns 0 when no drawable has that name, and such a shortcut is
                // built without an icon.
                var iconId = context.Resources.GetIdentifier(item.ShortCutIcon, "drawable", context.PackageName);
                if (iconId != 0)
                {
                    builder.SetIcon(Icon.CreateWithResource(context, iconId));
                }

                return builder.Build();
            }).ToList();

            ShortcutManager?.SetDynamicShortcuts(shortcuts);
        }

        public void RemoveShortCuts()
        {
            Items = new List<IShortCutSingleItem>();
            ShortcutManager?.RemoveAllDynamicShortcuts();
        }

        /// <summary>
        /// Prefers the top activity and falls back to the application context when no activity is
        /// shown.
        /// </summary>
        private Context Context => (Context)TopActivity.Of(_coreApp) ?? Android.App.Application.Context;

        /// <summary>
        /// This is null when the system service cannot be cast to a ShortcutManager, and then the
        /// publish and remove calls are skipped.
        /// </summary>
        private ShortcutManager ShortcutManager => Context.GetSystemService(Context.ShortcutService) as ShortcutManager;
    }
}
