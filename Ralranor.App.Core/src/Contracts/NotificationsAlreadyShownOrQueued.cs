namespace Ralranor.App.Core.Contracts
{
    using System.Collections.Generic;
    using Api.Core.Contracts;

	/// <summary>
	/// Dataset containing notification ids already shown or queued
	/// </summary>
	public class NotificationsAlreadyShownOrQueued : IKeyValueDatabaseEntry
	{
		/// <summary>
		/// The notifications already shown or queued database key
		/// </summary>
		public const string NotificationsAlreadyShownOrQueuedDbKey = "NotificationsAlreadyShownOrQueued";

		/// <summary>
		/// Gets or sets the notifications list.
		/// </summary>
		/// <value>The notification list.</value>
		public List<string> NotificationsList { get; set; } = new List<string>();
	}
}
