namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// Time unit of a validity or purchase-in-advance window. The short names (T = Tag, W, M, h, m)
    /// and the long names are the same units.
    /// </summary>
    public enum TimeUnitType
    {
        minute,
        ThirtyMinutes,
        hour,
        day,
        week,
        month,
        year,
        None,

        m = minute,
        Minute = minute,
        h = hour,
        Hour = hour,
        T = day,
        Day = day,
        W = week,
        M = month,
        Month = month,
        Week = week,
        DAY = day,
        MONTH = month,
        YEAR = year
    }
}
