namespace Ralranor.App.Core.Contracts
{
    using Ralranor.Api.Core.BaseTypes;
    using Ralranor.Api.Core.Contracts;

    /// <summary>
    /// Result of a web view navigation.
    /// </summary>
    public class WebViewResult
    {
        /// <summary>
        /// Constructor setting the result url
        /// </summary>
        public WebViewResult(string resultNavigationUrl)
        {
            // Status is not set here, so a direct constructor call leaves it at the enum's zero
            // value. The factory methods set it afterwards through the private setter. The URL is
            // kept as passed, null included.
            ResultNavigationUrl = resultNavigationUrl;
        }

        /// <summary>
        /// Creates the success result.
        /// </summary>
        /// <returns>The success.</returns>
        public static WebViewResult CreateSuccess(string resultNavigationUrl) => new WebViewResult(resultNavigationUrl) { Status = WebViewResultStatus.Success };


        /// <summary>
        /// Creates the error result.
        /// </summary>
        /// <returns>The error.</returns>
        /// <param name="status">Status.</param>
        public static WebViewResult CreateError(string resultNavigationUrl, WebViewResultStatus status = WebViewResultStatus.Error) => new WebViewResult(resultNavigationUrl) { Status = status };

        /// <summary>
        /// result url
        /// </summary>
        public string ResultNavigationUrl { get; }
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public WebViewResultStatus Status { get; private set; }
    }
}
