/*
 * Pairs a nullable ticket control type, read through TolerantEnumConverter, with its string value.
 */
using Ralranor.App.Module.VasWebApi.Contracts;
using Newtonsoft.Json;
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class TicketControlModel
	{
		[JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
		public TicketControlTypes? Type { get; set; }
		public string Value { get; set; }
	}
}
