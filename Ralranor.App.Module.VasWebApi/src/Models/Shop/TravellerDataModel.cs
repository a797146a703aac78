/*
 * Holds a traveller's family and given name, an optional birth date and an optional gender, the
 * gender being read through TolerantEnumConverter.
 */
using Ralranor.App.Module.VasWebApi.Contracts;
using Newtonsoft.Json;
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class TravellerDataModel
	{
		public string FamilyName { get; set; }
		public string GivenName { get; set; }
		public DateTime? BirthDate { get; set; }

		[JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
		public Genders? Gender { get; set; }
	}
}
