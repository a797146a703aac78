// Stand-in for Mono.Android's Android.Content.PM.ShortcutManager and ShortcutInfo (Android host; see README "Stand-ins").
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Content.PM {
	/// <summary>The launcher's shortcuts of the app: it keeps the dynamic ones set.</summary>
	[Register ("android/content/pm/ShortcutManager", DoNotGenerateAcw = true)]
	public class ShortcutManager : Java.Lang.Object {
		public virtual IList<ShortcutInfo> DynamicShortcuts { get; private set; } = new List<ShortcutInfo> ();

		public virtual bool SetDynamicShortcuts (IList<ShortcutInfo> shortcutInfoList)
		{
			// Always accepts and returns true here; on Android the call can return false when
			// rate-limited and throws when the list exceeds the maximum shortcut count.
			DynamicShortcuts = new List<ShortcutInfo> (shortcutInfoList);
			return true;
		}

		public virtual void RemoveAllDynamicShortcuts () => DynamicShortcuts = new List<ShortcutInfo> ();
	}

	[Register ("android/content/pm/ShortcutInfo", DoNotGenerateAcw = true)]
	public sealed class ShortcutInfo : Java.Lang.Object {
		public string Id { get; private set; }
		public string ShortLabel { get; private set; }
		public string LongLabel { get; private set; }
		public Icon Icon { get; private set; }
		public Intent Intent { get; private set; }

		[Register ("android/content/pm/ShortcutInfo$Builder", DoNotGenerateAcw = true)]
		public sealed class Builder : Java.Lang.Object {
			readonly ShortcutInfo info = new ShortcutInfo ();

			public Builder (Context context, string id) { info.Id = id; }

			public Builder SetShortLabel (string shortLabel) { info.ShortLabel = shortLabel; return this; }
			public Builder SetLongLabel (string longLabel) { info.LongLabel = longLabel; return this; }
			public Builder SetIcon (Icon icon) { info.Icon = icon; return this; }
			public Builder SetIntent (Intent intent) { info.Intent = intent; return this; }
			/// <summary>
			/// Gives back the same instance on every call, so later setter calls still change a
			/// shortcut already built.
			/// </summary>
			public ShortcutInfo Build () => info;
		}
	}
}
