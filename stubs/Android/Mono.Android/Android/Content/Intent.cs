// Stand-in for Mono.Android's Android.Content.Intent (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Content {
	/// <summary>An intent keeps its action, categories, target activity and extras, and gives them back.</summary>
	[Register ("android/content/Intent", DoNotGenerateAcw = true)]
	public class Intent : Java.Lang.Object {
		readonly Dictionary<string, object> extras = new Dictionary<string, object> ();

		public Intent () {}

		public Intent (Context packageContext, Type type) { ComponentType = type; }

		public Intent (string action) { Action = action; }

		public Intent (string action, Android.Net.Uri uri) : this (action) { Data = uri; }

		public const string ActionDial = "android.intent.action.DIAL";
		public const string ActionInsert = "android.intent.action.INSERT";
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";

		public virtual string Type { get; private set; }

		/// <summary>
		/// Setting the type leaves Data as it is here, whereas on Android setType clears any data
		/// set before and setData clears the type.
		/// </summary>
		public virtual Intent SetType (string type)
		{
			Type = type;
			return this;
		}

		public virtual Intent PutExtra (string name, Android.OS.IParcelable value) => Put (name, value);

		public virtual Intent PutParcelableArrayListExtra (string name, IList<Android.OS.IParcelable> value) => Put (name, value);

		public virtual Java.Lang.Object GetParcelableExtra (string name) => extras.TryGetValue (name, out var value) ? value as Java.Lang.Object : null;

		public virtual IList<Android.OS.IParcelable> GetParcelableArrayListExtra (string name) => extras.TryGetValue (name, out var value) ? value as IList<Android.OS.IParcelable> : null;

		public virtual ActivityFlags Flags { get; private set; }

		public virtual Android.Net.Uri Data { get; private set; }

		public virtual Intent SetFlags (ActivityFlags flags)
		{
			Flags = flags;
			return this;
		}

		public virtual Intent AddFlags (ActivityFlags flags) => SetFlags (Flags | flags);

		public virtual Intent SetData (Android.Net.Uri data)
		{
			Data = data;
			return this;
		}

		public virtual Intent PutExtra (string name, long value) => Put (name, value);

		public virtual long GetLongExtra (string name, long defaultValue) => extras.TryGetValue (name, out var value) && value is long l ? l : defaultValue;

		/// <summary>The activity class an explicit intent names.</summary>
		internal Type ComponentType { get; }

		/// <summary>
		/// The package part of the name is null here; on Android it is the package of the context
		/// given to the constructor.
		/// </summary>
		public virtual ComponentName Component => ComponentType != null ? new ComponentName (null, Java.Lang.Class.FromType (ComponentType)) : null;

		public virtual string Action { get; private set; }

		/// <summary>
		/// An empty list when none are added and duplicates are kept here; on Android categories
		/// form a set and the getter gives null when there are none.
		/// </summary>
		public virtual ICollection<string> Categories { get; } = new List<string> ();

		public virtual Intent SetAction (string action)
		{
			Action = action;
			return this;
		}

		public virtual Intent AddCategory (string category)
		{
			Categories.Add (category);
			return this;
		}

		public virtual Intent PutExtra (string name, string value) => Put (name, value);

		public virtual Intent PutExtra (string name, int value) => Put (name, value);

		public virtual Intent PutExtra (string name, bool value) => Put (name, value);

		public virtual string GetStringExtra (string name) => extras.TryGetValue (name, out var value) ? value as string : null;

		public virtual int GetIntExtra (string name, int defaultValue) => extras.TryGetValue (name, out var value) && value is int i ? i : defaultValue;

		public virtual bool GetBooleanExtra (string name, bool defaultValue) => extras.TryGetValue (name, out var value) && value is bool b ? b : defaultValue;

		public virtual Intent PutExtra (string name, double value) => Put (name, value);

		public virtual Intent PutExtra (string name, int [] value) => Put (name, value);

		public virtual Intent PutExtra (string name, string [] value) => Put (name, value);

		public virtual string [] GetStringArrayExtra (string name) => extras.TryGetValue (name, out var value) ? value as string [] : null;

		public virtual double GetDoubleExtra (string name, double defaultValue) => extras.TryGetValue (name, out var value) && value is double d ? d : defaultValue;

		public virtual int [] GetIntArrayExtra (string name) => extras.TryGetValue (name, out var value) ? value as int [] : null;

		Intent Put (string name, object value)
		{
			extras [name] = value;
			return this;
		}
	}
}
