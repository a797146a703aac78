/*
 * Five filter choices: four named periods plus a custom time range.
 */
namespace Ralranor.App.Norravia.Models
{
    public enum FilterType
    {
        AllTime,
        CurrentMonth,
        LastMonth,
        ThisYear,
        CustomTimeRange
    }
}
