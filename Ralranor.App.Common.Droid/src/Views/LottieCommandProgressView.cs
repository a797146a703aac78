/*
 * Base for command progress screens. While the command runs it shows either a Lottie loading
 * animation or a plain progress bar, and afterwards it shows a status indication as either a
 * Lottie result animation or an image. Subclasses call the parameterised OnInitializeView with
 * their view ids. That method stores the status image and the result animation view in fields, and
 * OnViewModelUpdate switches between them as the view model's visibility and animation properties
 * change. Back presses are ignored, and the soft keyboard is closed before the base activity is
 * created.
 */
using System;
using System.IO;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using Android.Views;
using Com.Airbnb.Lottie;
using Ralranor.App.Common.Commands;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Utilities;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Contracts;
using View = Android.Views.View;
using static Android.Views.View;
using Ralranor.App.Core.Droid.Adapter;
using Android.Content.Res;

namespace Ralranor.App.Common.Droid.Views
{
    // ReSharper disable InconsistentNaming
    public abstract class LottieCommandProgressView : ViewModelActivityBase<CommandProgressViewModel>
        // ReSharper restore InconsistentNaming
    {
        /// <summary>
        /// May be null when the layout has no such view; each use in OnViewModelUpdate checks for
        /// this.
        /// </summary>
        private LottieAnimationView _commandResultLottieAnimationView;
        private ImageView _statusIndicationImageView;

        protected void OnInitializeView(int resIdProgressBarContainer, int resIdLottieContainer,
                                        int resIdStatusIndicationImageView, int resIdCommandResultLottieAnimationView, int resIdLottieAnimationView, Action<LottieAnimationView> actionAnimationInit = null, bool hasAdditionalImages = false)
        {
            var progressBarContainer = FindViewById<LinearLayout>(resIdProgressBarContainer);
            var lottieContainer = FindViewById<LinearLayout>(resIdLottieContainer);
            _statusIndicationImageView = FindViewById<ImageView>(resIdStatusIndicationImageView);
            _statusIndicationImageView.Visibility = ViewStates.Gone;
            _commandResultLottieAnimationView = (LottieAnimationView)FindViewById(resIdCommandResultLottieAnimationView);
            var lottieAnimationView = (LottieAnimationView)FindViewById(resIdLottieAnimationView);

            // The Lottie path needs API 21 (Lollipop), an animation view in the layout and
            // non-empty animation JSON. If any of these is missing, the progress bar container is
            // shown instead.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop &&
                lottieAnimationView != null &&
                !string.IsNullOrEmpty(ViewModel.LoadingAnimation))
            {
                progressBarContainer.Visibility = ViewStates.Gone;
                lottieContainer.Visibility = ViewStates.Visible;
                // With hasAdditionalImages set, Lottie image assets are resolved by file name from
                // the app's assets "images" folder. A name not found there yields null.
                if (hasAdditionalImages)
                {
                    lottieAnimationView.SetImageAssetDelegate((asset) =>
                    {
                        // The folder is listed again on every request, and the entries are scanned
                        // until a name matches exactly.
                        foreach (string filename in Assets.List("images"))
                        {
                            if (filename == asset.FileName)
                            {
                                Bitmap bitmap;
                                // The stream is disposed right after decoding, and the decoded
                                // bitmap is returned to Lottie.
                                using (Stream istr = Assets.Open(System.IO.Path.Combine("images", filename)))
                                {
                                    bitmap = BitmapFactory.DecodeStream(istr);
                                }
                                return bitmap;
                            }
                        }
                        return null;
                    });
                }        

                lottieAnimationView.SetAnimationFromJson(ViewModel.LoadingAnimation);
                // Runs after the JSON is loaded and before playback, so the caller's setup applies
                // to this animation when it starts.
                if (actionAnimationInit != null)
                    actionAnimationInit(lottieAnimationView);
                lottieAnimationView.PlayAnimation();
            }
            else
            {
                lottieContainer.Visibility = ViewStates.Gone;
                progressBarContainer.Visibility = ViewStates.Visible;
            }
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
            // A change to either property re-evaluates which indicator is shown. The result
            // animation is chosen only if it is visible, its JSON is non-empty and its view
            // exists.
            if (propertyChanged == nameof(ViewModel.LottieStatusIndicationVisibility) ||
                propertyChanged == nameof(ViewModel.StatusIndicationAnimation))
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop &&
                    ViewModel.LottieStatusIndicationVisibility == VisibilityState.Visible &&
                    ViewModel.StatusIndicationAnimation != null &&
                    _commandResultLottieAnimationView != null &&
                    !String.IsNullOrEmpty(ViewModel.StatusIndicationAnimation))
                {
                    _statusIndicationImageView.Visibility = ViewStates.Gone;
                    _commandResultLottieAnimationView.Visibility = ViewStates.Visible;
                    _commandResultLottieAnimationView.SetAnimationFromJson(ViewModel.StatusIndicationAnimation);
                    _commandResultLottieAnimationView.PlayAnimation();
                }
                else
                {
                    // Any failed condition, including a Lottie state that is not Visible, falls
                    // back to the image.
                    _statusIndicationImageView.Visibility = ViewStates.Visible;
                    if (_commandResultLottieAnimationView != null)
                        _commandResultLottieAnimationView.Visibility = ViewStates.Gone;
                }
            }
            else if (propertyChanged == nameof(ViewModel.ImageStatusIndicationVisibility))
            {
                // Only the Visible state is acted on; other values leave both views unchanged.
                if (ViewModel.ImageStatusIndicationVisibility == VisibilityState.Visible)
                {
                    _statusIndicationImageView.Visibility = ViewStates.Visible;
                    if (_commandResultLottieAnimationView != null)
                        _commandResultLottieAnimationView.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// An empty override, so the back key does nothing while progress is shown.
        /// </summary>
        public override void BackPressed() {}

        protected override void OnCreate(Bundle bundle)
        {
            // Closes the soft keyboard for the currently focused view before the base class builds
            // the screen.
            AndroidKeyboardHelper.CloseKeyboard(this.CurrentFocus, this, this.Window);
            base.OnCreate(bundle);
        }
    }
}
