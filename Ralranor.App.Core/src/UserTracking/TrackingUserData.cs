namespace Ralranor.App.Core.UserTracking
{
    /// <summary>
    /// Class definition of details about a user
    /// </summary>
    public class TrackingUserData
    {
        /// <summary>
        /// The email address of the user
        /// </summary>
        /// <value>The email.</value>
        public string Email { get; set; }

        /// <summary>
        /// The gender of the user
        /// </summary>
        /// <value>The gender.</value>
        public string Gender { get; set; }

        /// <summary>
        /// The city of the user
        /// </summary>
        /// <value>The city.</value>
        public string City { get; set; }

        /// <summary>
        /// The postal code the user
        /// </summary>
        /// <value>The postalCode.</value>
        public string PostalCode { get; set; }
    }
}
