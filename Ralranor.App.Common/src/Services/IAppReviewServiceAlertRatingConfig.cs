/*
 * Settable title and message, plus labels for the yes, later and no buttons of the rating alert.
 */
namespace Ralranor.App.Common.Services
{
    public interface IAppReviewServiceAlertRatingConfig
    {
        string Title { get; set; }

        string Message { get; set; }

        string ButtonYesLabel { get; set; }

        string ButtonLaterLabel { get; set; }

        string ButtonNoLabel { get; set; }
    }
}
