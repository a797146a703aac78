// Stand-in for Mono.Android's Android.OS.Vibrator and VibrationEffect (Android host; see README "Stand-ins").
using Android.Runtime;

namespace Android.OS {
	/// <summary>The device's vibrator: it keeps the effect it last played.</summary>
	[Register ("android/os/Vibrator", DoNotGenerateAcw = true)]
	public class Vibrator : Java.Lang.Object {
		public virtual bool HasVibrator => true;

		public virtual VibrationEffect LastEffect { get; private set; }

		public virtual void Vibrate (VibrationEffect vibe) => LastEffect = vibe;

		public virtual void Cancel () => LastEffect = null;
	}

	[Register ("android/os/VibrationEffect", DoNotGenerateAcw = true)]
	public class VibrationEffect : Java.Lang.Object {
		public const int EffectClick = 0;
		public const int EffectDoubleClick = 1;
		public const int EffectHeavyClick = 5;

		VibrationEffect (int effectId) { EffectId = effectId; }

		public int EffectId { get; }

		public static VibrationEffect CreatePredefined (int effectId) => new VibrationEffect (effectId);
	}
}
