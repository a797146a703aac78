// Stand-in for the Lottie for Xamarin.Android plug-in's Com.Airbnb.Lottie.LottieAnimationView and LottieImageAsset (see README "Stand-ins").
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Airbnb.Lottie {
	/// <summary>An animation view: it keeps the animation it is given and whether it plays; nothing is drawn.</summary>
	[Register ("com/airbnb/lottie/LottieAnimationView", DoNotGenerateAcw = true)]
	public class LottieAnimationView : ImageView {
		public LottieAnimationView (Context context) : base (context) {}
		public LottieAnimationView (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public string AnimationJson { get; private set; }

		public bool IsAnimating { get; private set; }

		public Func<LottieImageAsset, Bitmap> ImageAssetDelegate { get; private set; }

		public void SetAnimationFromJson (string jsonString) => AnimationJson = jsonString;

		public void SetImageAssetDelegate (Func<LottieImageAsset, Bitmap> assetDelegate) => ImageAssetDelegate = assetDelegate;

		public void PlayAnimation () => IsAnimating = true;

		/// <summary>The value callbacks set, by key path and property; none is called here, as no frame is drawn.</summary>
		public System.Collections.Generic.List<(Model.KeyPath KeyPath, Java.Lang.Object Property, Value.LottieValueCallback Callback)> ValueCallbacks { get; } =
			new System.Collections.Generic.List<(Model.KeyPath, Java.Lang.Object, Value.LottieValueCallback)> ();

		public void AddValueCallback (Model.KeyPath keyPath, Java.Lang.Object property, Value.LottieValueCallback callback) =>
			ValueCallbacks.Add ((keyPath, property, callback));
	}

	[Register ("com/airbnb/lottie/LottieImageAsset", DoNotGenerateAcw = true)]
	public class LottieImageAsset : Java.Lang.Object {
		public LottieImageAsset (string fileName) { FileName = fileName; }

		public string FileName { get; }
	}
}
