namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays
{
    /// <summary>
    /// Represents the different configurations that are available for the overlay test view.
    /// </summary>
    public enum TestOverlayType
    {
        /// <summary>
        /// Empty is 0, so an unassigned field of this type holds this configuration.
        /// </summary>
        Empty,
        LargeHeaderText,
        LargeDetailText,
        LargeHeaderAndDetailText,
        NoDatasource,
        LargeHeaderDetailAndDatasource
    }
}
