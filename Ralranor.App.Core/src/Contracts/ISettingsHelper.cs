namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Settings helper.
    /// </summary>
    public interface ISettingsHelper
    {
        /// <summary>
        /// Gets the setting.
        /// </summary>
        /// <returns>The setting.</returns>
        /// <param name="settingProperty">Setting property.</param>
        Task<SettingDbEntry> GetSetting(SettingProperty settingProperty);

        /// <summary>
        /// Clears the invoicing setting.
        /// </summary>
        /// <returns>The invoicing setting.</returns>
        Task ClearInvoicingSetting();

        /// <summary>
        /// Clears all the settings in database
        /// </summary>
        /// <returns>The settings.</returns>
        Task ClearSettings();
    }
}
