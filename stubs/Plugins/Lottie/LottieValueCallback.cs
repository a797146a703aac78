// Stand-in for the Lottie for Xamarin.Android plug-in's Com.Airbnb.Lottie.LottieProperty, Model.KeyPath, Value.LottieValueCallback and Value.LottieFrameInfo (see README "Stand-ins").
using Android.Runtime;

namespace Com.Airbnb.Lottie {
	/// <summary>The animation properties a value callback can replace.</summary>
	[Register ("com/airbnb/lottie/LottieProperty", DoNotGenerateAcw = true)]
	public static class LottieProperty {
		public static Java.Lang.Object ColorFilter { get; } = new Java.Lang.Object ();
	}
}

namespace Com.Airbnb.Lottie.Model {
	/// <summary>A path to the animation's layers ("**" matches every layer).</summary>
	[Register ("com/airbnb/lottie/model/KeyPath", DoNotGenerateAcw = true)]
	public class KeyPath : Java.Lang.Object {
		public KeyPath (params string [] keys) { Keys = keys; }

		public string [] Keys { get; }
	}
}

namespace Com.Airbnb.Lottie.Value {
	/// <summary>Gives the value of an animation property for a frame.</summary>
	[Register ("com/airbnb/lottie/value/LottieValueCallback", DoNotGenerateAcw = true)]
	public class LottieValueCallback : Java.Lang.Object {
		public virtual Java.Lang.Object GetValue (LottieFrameInfo frameInfo) => null;
	}

	[Register ("com/airbnb/lottie/value/LottieFrameInfo", DoNotGenerateAcw = true)]
	public class LottieFrameInfo : Java.Lang.Object {}
}
