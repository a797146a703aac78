// Stand-in for Mono.Android's Android.Content.ActivityFlags (Android host; see README "Stand-ins").
using System;

namespace Android.Content {
	[Flags]
	public enum ActivityFlags {
		GrantReadUriPermission = 1,
		ClearTop = 67108864,
		NewTask = 268435456,
	}
}
