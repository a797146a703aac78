namespace Ralranor.App.Core.UserTracking
{
    /// <summary>
    /// Class definition of details about activated services
    /// </summary>
    public class TrackingActivatedServices
    {
        /// <summary>
        /// True, if NewsLetter is active, else False
        /// </summary>
        /// <value>The is newsletter activated</value>
        public bool? IsNewsLetterActive { get; set; }

        /// <summary>
        /// True, if TrackingLocation is active, else False
        /// </summary>
        /// <value>The is tracking location active.</value>
        public bool? IsTrackingLocationActive { get; set; }

        /// <summary>
        /// True, if ContactSharing is active, else False
        /// </summary>
        /// <value>The is contact sharing active.</value>
        public bool? IsContactSharingActive { get; set; }

        /// <summary>
        /// True, if Notification is active, else False
        /// </summary>
        /// <value>Is Notification active.</value>
        public bool? IsNotificationActive { get; set; }

        /// <summary>
        /// True, if TouchId is active, else False
        /// </summary>
        /// <value>The is touch id active.</value>
        public bool? IsTouchIdActive { get; set; }

        /// <summary>
        /// True, if user is logged in, else False
        /// </summary>
        /// <value>The is user logged in.</value>
        public bool? IsUserLoggedin { get; set; }
    }
}
