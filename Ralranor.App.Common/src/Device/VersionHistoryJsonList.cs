namespace Ralranor.App.Common.Device
{
    /// <summary>
    /// The newest remote version as an IVersionDataService returns it.
    /// </summary>
    public class VersionHistoryJsonList
    {
    }
}
