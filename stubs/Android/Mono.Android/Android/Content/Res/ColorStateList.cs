// Stand-in for Mono.Android's Android.Content.Res.ColorStateList and Configuration with UiMode (Android host; see README "Stand-ins").
using System;
using System.Linq;
using Android.Graphics;
using Android.Runtime;

namespace Android.Content.Res {
	/// <summary>Colours by view state: the first state set that the view's states match gives the colour, as on Android.</summary>
	[Register ("android/content/res/ColorStateList", DoNotGenerateAcw = true)]
	public class ColorStateList : Java.Lang.Object {
		readonly int [][] states;
		readonly int [] colors;

		public ColorStateList (int [][] states, int [] colors)
		{
			this.states = states ?? new int [0][];
			this.colors = colors ?? new int [0];
		}

		public static ColorStateList ValueOf (Color color) => new ColorStateList (new [] { new int [0] }, new [] { color.ToArgb () });

		public virtual int DefaultColor => colors.Length > 0 ? colors [0] : 0;

		/// <summary>A negative number in a state set means that state must be absent.</summary>
		public virtual int GetColorForState (int [] stateSet, int defaultColor)
		{
			stateSet ??= new int [0];
			for (var i = 0; i < states.Length && i < colors.Length; i++)
				if (states [i].All (s => s < 0 ? !stateSet.Contains (-s) : stateSet.Contains (s)))
					return colors [i];
			return defaultColor;
		}
	}

	[Flags]
	public enum UiMode {
		NightUndefined = 0,
		NightNo = 16,
		NightYes = 32,
		NightMask = 48,
	}

	[Register ("android/content/res/Configuration", DoNotGenerateAcw = true)]
	public class Configuration : Java.Lang.Object {
		public virtual UiMode UiMode { get; set; } = UiMode.NightNo;
	}
}
