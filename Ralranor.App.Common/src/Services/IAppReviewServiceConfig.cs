/*
 * Groups the app review settings: three int counts, a once-per-version flag and the three alert
 * configs. Every member is settable, and nothing at this level keeps the counts from being zero or
 * negative.
 */
namespace Ralranor.App.Common.Services
{
    public interface IAppReviewServiceConfig
    {
        int RatingAfterNumberOfPurchases { get; set; }

        int RatingAgainAfterNumberOfDays { get; set; }

        int RatingLaterAfterNumberOfDays { get; set; }

        bool RatingOncePerVersion { get; set; }

        IAppReviewServiceAlertSatisfactionConfig AlertSatisfactionConfig { get; set; }

        IAppReviewServiceAlertRatingConfig AlertRatingConfig { get; set; }

        IAppReviewServiceAlertImproveConfig AlertImproveConfig { get; set; }
    }
}
