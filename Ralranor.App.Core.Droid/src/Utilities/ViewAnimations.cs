using System;
using System.Threading.Tasks;
using Android.Animation;
using Android.Views;

namespace Ralranor.App.Core.Droid.Utilities
{
    /// <summary>
    /// The dialogs' fade in and out: a dialog's lower container fades in when shown, and both
    /// containers fade out before the dialog closes.
    /// </summary>
    public static class ViewAnimations
    {
        public static void FadeInView(View view, int duration)
        {
            if (view == null)
            {
                return;
            }

            view.Visibility = ViewStates.Visible;
            view.Animate().Alpha(1f).SetDuration(duration).Start();
        }

        /// <summary>
        /// A pulse: the view shrinks from scaleStart to scaleEnd over the duration and grows back,
        /// over and over, once the animator is started.
        /// </summary>
        public static ObjectAnimator ScaleDownAnimation(View view, float scaleStart, float scaleEnd, int duration)
        {
            var animator = ObjectAnimator.OfPropertyValuesHolder(view,
                PropertyValuesHolder.OfFloat("scaleX", scaleStart, scaleEnd),
                PropertyValuesHolder.OfFloat("scaleY", scaleStart, scaleEnd));
            animator.SetDuration(duration);
            animator.RepeatCount = ValueAnimator.Infinite;
            animator.RepeatMode = ValueAnimatorRepeatMode.Reverse;
            return animator;
        }

        /// <summary>
        /// Fades both views out over the duration, then runs the dismissal.
        /// </summary>
        public static async Task DismissView(View upperView, View lowerView, int duration, Func<Task> dismiss)
        {
            var fadeOut = new TaskCompletionSource<bool>();
            var pending = 0;
            foreach (var view in new[] { upperView, lowerView })
            {
                if (view == null)
                {
                    continue;
                }

                pending++;
                view.Animate().Alpha(0f).SetDuration(duration).WithEndAction(() =>
                {
                    if (--pending == 0)
                    {
                        fadeOut.TrySetResult(true);
                    }
                }).Start();
            }

            if (pending > 0)
            {
                await fadeOut.Task;
            }

            await dismiss();
        }
    }
}
