namespace Ralranor.App.Dordalio.Settings
{
    /// <summary>
    /// Defined available DORDALIO Lottie configurations available in the DORDALIO application.
    /// </summary>
    public static class DordalioLottieConfig
    {
        /// <summary>
        /// Definition of loading animation configuration for Valravel.
        /// </summary>
        public const string ValravelLoadingAnimation = "ValravelLoadingAnimation";
        /// <summary>
        /// Definition of loading animation configuration for WTA.
        /// </summary>
        public const string WtaLoadingAnimation = "WtaLoadingAnimation";
    }
}
