/*
 * Describes one piece of content: its file location, language, last-modified time, raw bytes and
 * backend system type.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Status;

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Common
{
	public class Content : IContent
	{
		/// <summary>
		/// Joins four location parts with dashes; a null part becomes empty. FileName "a",
		/// FileExtension "json", FolderName "f" and a null SubPath give "a-json-f-". LanguageId is
		/// not part of the key.
		/// </summary>
		public string Key => FileName + "-" + FileExtension + "-" + FolderName + "-" + SubPath;
		public string FileName { get; set; }
		public string FileExtension { get; set; }
		public string FolderName { get; set; }
		public string SubPath { get; set; }
		public ContentLanguageId LanguageId { get; set; }
		public DateTimeOffset? LastModified { get; set; }
		public byte[] Data { get; set; }
		public BackgroundSystemType BackgroundSystemType { get; set; }
	}
}
