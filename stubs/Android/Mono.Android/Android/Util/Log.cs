// Stand-in for Mono.Android's Android.Util.Log (Android host; see README "Stand-ins").
namespace Android.Util {
	/// <summary>Android's log: a line goes to the .NET trace output.</summary>
	public static class Log {
		public static int Debug (string tag, string msg)
		{
			System.Diagnostics.Trace.WriteLine (msg, tag);
			return msg?.Length ?? 0;
		}

		public static int Error (string tag, string msg) => Debug (tag, msg);
	}
}
