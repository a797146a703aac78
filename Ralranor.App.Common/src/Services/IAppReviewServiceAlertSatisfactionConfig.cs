/*
 * Settable title, message, and yes and no button labels for the satisfaction alert, the same shape
 * as the improve alert.
 */
namespace Ralranor.App.Common.Services
{
    public interface IAppReviewServiceAlertSatisfactionConfig
    {
        string Title { get; set; }

        string Message { get; set; }

        string ButtonYesLabel { get; set; }

        string ButtonNoLabel { get; set; }
    }
}
