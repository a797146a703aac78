namespace Ralranor.App.Core.UserTracking
{
    /// <summary>
    /// Class definition of details of mobil device data
    /// </summary>
    public class TrackingDeviceData
    {
        /// <summary>
        /// Platform of the device e.g. iOS, Android
        /// </summary>
        /// <value>The platform.</value>
        public string Platform { get; set; }

        /// <summary>
        /// App version of the device
        /// </summary>
        /// <value>The app version.</value>
        public string AppVersion { get; set; }

        /// <summary>
        /// OS version of the device
        /// </summary>
        /// <value>The OS version.</value>
        public string OsVersion { get; set; }

        /// <summary>
        /// Orientation of the device (Portrait or Landscape)
        /// </summary>
        /// <value>The orientation.</value>
        public string AppAlignment { get; set; }
    }
}
