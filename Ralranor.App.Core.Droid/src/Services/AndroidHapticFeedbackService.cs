using Android.Content;
using Android.OS;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Droid.Services
{
    /// <summary>
    /// Gives haptic feedback through the device's vibrator: a click for success, a double click for a
    /// warning and a heavy click for an error.
    /// </summary>
    public class AndroidHapticFeedbackService : IHapticFeedbackService
    {
        private readonly ICoreApp _coreApp;
        private Vibrator _vibrator;

        public AndroidHapticFeedbackService(ICoreApp coreApp)
        {
            _coreApp = coreApp;
        }

        public void PrepareForHapticFeedback()
        {
            _vibrator ??= TopActivity.Of(_coreApp)?.GetSystemService(Context.VibratorService) as Vibrator;
        }

        public void TriggerFeedBackOfType(FeedbackType type)
        {
            if (_vibrator == null || !_vibrator.HasVibrator)
            {
                return;
            }

            var effect = type switch
            {
                FeedbackType.Warning => VibrationEffect.EffectDoubleClick,
                FeedbackType.Error => VibrationEffect.EffectHeavyClick,
                _ => VibrationEffect.EffectClick,
            };
            _vibrator.Vibrate(VibrationEffect.CreatePredefined(effect));
        }

        public void ReleaseHapticGenerator()
        {
            _vibrator = null;
        }
    }
}
