/*
 * Holds the ids of notifications already shown or queued, stored under the constant database key.
 */
using System.Collections.Generic;
namespace Ralranor.App.Core.Services
{
	public class NotificationsAlreadyShownOrQueued
	{
		public const string NotificationsAlreadyShownOrQueuedDbKey = "NotificationsAlreadyShownOrQueued";
		public List<string> NotificationsList { get; set; } = new List<string>();
	}
}
