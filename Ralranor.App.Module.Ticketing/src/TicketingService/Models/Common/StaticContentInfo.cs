/*
 * Pairs a stream of static content with an optional last-modified timestamp, implementing
 * IStaticContentInfo.
 */
using System;
using System.IO;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Common
{
	public class StaticContentInfo : IStaticContentInfo
	{
		public Stream Data { get; set; }
		public DateTimeOffset? LastModified { get; set; }
	}
}
