namespace Ralranor.App.Core.UserTracking
{
    using Ralranor.App.Core.Contracts;

    /// <summary>
    /// Class definition of details about a user tracking session
    /// </summary>
    public class TrackingSession
    {
        /// <summary>
        /// Platform of the device e.g. iOS, Android
        /// </summary>
        /// <value>The platform.</value>
        public Platform Platform { get; set; }

        /// <summary>
        /// App version of the device
        /// </summary>
        /// <value>The app version.</value>
        public string AppVersion { get; set; }

        /// <summary>
        /// TRUE, if user is logged in
        /// </summary>
        /// <value>If user logged in</value>
        public bool LoggedIn { get; set; }

        /// <summary>
        /// TRUE, if location services are active
        /// </summary>
        /// <value>Location services active</value>
        public bool LocatingActive { get; set; }

        /// <summary>
        /// TRUE, if TouchId is active
        /// </summary>
        /// <value>TouchId active</value>
        public bool TouchIdActive { get; set; }

        /// <summary>
        /// TRUE, if notifications are active
        /// </summary>
        /// <value>notifications active</value>
        public bool NotificationsActive { get; set; }

        /// <summary>
        /// TRUE, if app is in portrait orientation
        /// </summary>
        /// <value>The orientation portrait.</value>
        public bool OrientationPortrait { get; set; }

        /// <summary>
        /// Current city of the user
        /// </summary>
        /// <value>The city.</value>
        public string City { get; set; }

        /// <summary>
        /// Current zip code of the user
        /// </summary>
        /// <value>The ZIP code.</value>
        public string ZipCode { get; set; }

        /// <summary>
        /// The user id 
        /// </summary>
        /// <value>The user id.</value>
        public string UserId { get; set; }

        /// <summary>
        /// The language
        /// </summary>
        /// <value>The language.</value>
        public string Language { get; set; }
    }
}
