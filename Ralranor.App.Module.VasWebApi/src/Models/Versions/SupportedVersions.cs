/*
 * Lists the supported API versions, each with a version number string and its creation time.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Versions
{
	public class SupportedVersion
	{
		public string Number { get; set; }
		public DateTime CreatedAt { get; set; }
	}

	public class SupportedVersionsContainer
	{
		public IEnumerable<SupportedVersion> SupportedApiVersions { get; set; }
	}
}
