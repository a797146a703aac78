/*
 * String names of the Lottie animations shown for a command's loading and done states.
 */
namespace Ralranor.App.Norravia.Settings
{
	public class NorraviaLottieConfig
	{
		public const string CommandProgressViewModelDoneAnimation = "Checkmark";
		public const string CommandProgressViewModelLoadingAnimation = "LoadingAnimation";
		public const string CommandProgressViewModelLoadingAnimationDark = "LoadingAnimationDark";
	}
}
