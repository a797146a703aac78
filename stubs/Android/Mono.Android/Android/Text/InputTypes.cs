// Stand-in for Mono.Android's Android.Text.InputTypes and TextChangedEventArgs (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Java.Lang;

namespace Android.Text {
	/// <summary>
	/// This stub defines only four of Android's input-type values.
	/// </summary>
	[Flags]
	public enum InputTypes {
		Null = 0,
		ClassText = 1,
		TextVariationPassword = 128,
		TextFlagNoSuggestions = 524288,
	}

	public class TextChangedEventArgs : EventArgs {
		public TextChangedEventArgs (IEnumerable<char> text, int start, int before, int after)
		{
			Text = text;
			Start = start;
			BeforeCount = before;
			AfterCount = after;
		}

		public IEnumerable<char> Text { get; }

		public int Start { get; }

		public int BeforeCount { get; }

		public int AfterCount { get; }
	}
}
