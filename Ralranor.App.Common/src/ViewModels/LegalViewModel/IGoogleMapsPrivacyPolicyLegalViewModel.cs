namespace Ralranor.App.Common.ViewModels.LegalViewModel
{
    /// <summary>
    /// Shows the privacy policy of the map provider, opened from the map screens.
    /// </summary>
    public interface IGoogleMapsPrivacyPolicyLegalViewModel : ILegalViewModel
    {
    }
}
