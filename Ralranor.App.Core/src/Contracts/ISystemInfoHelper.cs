namespace Ralranor.App.Core.Contracts
{
    using Api.Core.BaseTypes;

    /// <summary>
    /// Systeminfo helper.
    /// </summary>
    public interface ISystemInfoHelper
    {
        /// <summary>
        /// Gets the app name.
        /// </summary>
        /// <returns>The app name.</returns>
        string GetAppName();

        /// <summary>
        /// Gets the identifier of the application used by Core and the app stores
        /// </summary>
        /// <returns>The app identifier</returns>
        string GetAppIdentifier();

        /// <summary>
        /// Gets the app version.
        /// </summary>
        /// <returns>The app version.</returns>
        string GetAppVersion();

        /// <summary>
        /// Gets the device id.
        /// </summary>
        /// <returns>The device id.</returns>
        string GetDeviceId();

        /// <summary>
        /// Gets the operation system version.
        /// </summary>
        /// <returns>The operation system version.</returns>
        string GetOperationSystemVersion();

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        /// <returns>The device name.</returns>
        string GetDeviceName();

        /// <summary>
        /// Gets the device model.
        /// </summary>
        /// <returns>The device model.</returns>
        string GetDeviceModel();

		/// <summary>
		/// Gets the device manufacturer.
		/// </summary>
		/// <returns>The device manufacturer.</returns>
		string GetDeviceManufacturer();

		/// <summary>
		/// Check google pay availability
		/// </summary>
		/// <returns><c>true</c>, if available, <c>false</c> otherwise.</returns>
		bool IsGooglePayAvailable();

        /// <summary>
        /// Check applePay availability
        /// </summary>
        /// <returns><c>true</c>, if available, <c>false</c> otherwise.</returns>
        bool IsApplePayAvailable();

		/// <summary>
		/// Retrieves the current language
		/// </summary>
		/// <returns>language id</returns>
		LanguageId GetLanguage();
	}
}
