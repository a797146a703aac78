// Stand-in for Mono.Android's Android.OS.Bundle and IParcelable (Android host; see README "Stand-ins").
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS {
	[Register ("android/os/Parcelable", "", "Android.OS.IParcelableInvoker")]
	public interface IParcelable : IJavaObject {}

	/// <summary>A bundle keeps the values put into it under their keys and gives them back.</summary>
	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public sealed class Bundle : Java.Lang.Object, IParcelable {
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public void PutString (string key, string value) => values [key] = value;

		public string GetString (string key) => values.TryGetValue (key, out var value) ? value as string : null;

		public void PutDouble (string key, double value) => values [key] = value;

		public double GetDouble (string key) => values.TryGetValue (key, out var value) && value is double d ? d : 0;

		public void PutParcelableArray (string key, IParcelable [] value) => values [key] = value;

		public IParcelable [] GetParcelableArray (string key) => values.TryGetValue (key, out var value) ? value as IParcelable [] : null;
	}
}
