/*
 * Carries generic pay method registration data: a card type read through TolerantEnumConverter,
 * the holder's first and last name, an info text and an account id.
 */
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Newtonsoft.Json;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class RegisterPayMethodModel
	{
		[JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
		public ChargeCardTypeEnum? ChargeCardType { get; set; }
		public string Firstname { get; set; }
		public string Lastname { get; set; }
		public string Info { get; set; }
		public string AccountId { get; set; }
	}
}
