namespace Ralranor.App.Module.Ticketing.Contracts.Tariff
{
    /// <summary>
    /// Station is the default.
    /// </summary>
    public enum TariffPointType
    {
        Station = 0,
        Zone = 1,
        Location = 2,
        TariffZone
    }
}
