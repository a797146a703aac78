// Stand-in for Mono.Android's Android.Resource (the platform's resource numbers: attributes) (Android host; see README "Stand-ins").
namespace Android {
	public sealed partial class Resource {
		public sealed partial class Attribute {
			public const int StateFocused = 16842908;
			public const int StateEnabled = 16842910;
			public const int StateChecked = 16842912;
		}
	}
}
