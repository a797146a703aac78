/*
 * Two choices, numbered 0 and 1, passed around as int, so these numbers must stay fixed.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public enum CiboNotificationActionCode
    {
        ContinueJourney = 0,
        CheckOut = 1
    }
}
