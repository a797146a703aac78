namespace Ralranor.App.Core.Droid.Services.Fingerprint
{
    /// <summary>
    /// The texts the fingerprint screen shows: how to touch the sensor, and each outcome.
    /// </summary>
    public class FingerprintInfo
    {
        public FingerprintInfo(string howToText)
        {
            HowToText = howToText;
        }

        public string HowToText { get; }
        public string RetryText { get; set; }
        public string AuthenticationSuccessfull { get; set; }
        public string AuthenticationFailed { get; set; }
        public string AuthenticationError { get; set; }
    }
}
