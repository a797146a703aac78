// Stand-in for Mono.Android's Android.App.Result (Android host; see README "Stand-ins").
namespace Android.App {
	public enum Result {
		Canceled = 0,
		FirstUser = 1,
		Ok = -1,
	}
}
