/*
 * Plain settable configuration for app review prompts: purchase and day thresholds, a
 * once-per-version switch, three int settings for an improvement email, and the texts of three
 * alerts (satisfaction, rating, improve). The classes hold values only and contain no logic.
 */
namespace Ralranor.App.Common.Services
{
    public class AppReviewServiceConfig : IAppReviewServiceConfig
    {
        public int RatingAfterNumberOfPurchases { get; set; }
        public int RatingAgainAfterNumberOfDays { get; set; }
        public int RatingLaterAfterNumberOfDays { get; set; }

        /// <summary>
        /// When true, rating is requested at most once per app version.
        /// </summary>
        public bool RatingOncePerVersion { get; set; }

        public int ImproveEmailBody { get; set; }
        public int ImproveEmailSubject { get; set; }
        public int ImproveEmailRecipient { get; set; }

        /// <summary>
        /// The three alert configs are typed by interface, so any implementation can be assigned,
        /// not only the classes below.
        /// </summary>
        public IAppReviewServiceAlertSatisfactionConfig AlertSatisfactionConfig { get; set; }
        public IAppReviewServiceAlertRatingConfig AlertRatingConfig { get; set; }
        public IAppReviewServiceAlertImproveConfig AlertImproveConfig { get; set; }
    }

    public class AppReviewServiceAlertSatisfactionConfig : IAppReviewServiceAlertSatisfactionConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string ButtonYesLabel { get; set; }
        public string ButtonNoLabel { get; set; }
    }

    /// <summary>
    /// Unlike the other two alerts, the rating alert has a third button to postpone.
    /// </summary>
    public class AppReviewServiceAlertRatingConfig : IAppReviewServiceAlertRatingConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string ButtonYesLabel { get; set; }
        public string ButtonLaterLabel { get; set; }
        public string ButtonNoLabel { get; set; }
    }

    public class AppReviewServiceAlertImproveConfig : IAppReviewServiceAlertImproveConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string ButtonYesLabel { get; set; }
        public string ButtonNoLabel { get; set; }
    }
}
