/*
 * Implements IWebApiPayMethod as a serializable pay method record with card type, holder, expiry,
 * external reference, info, ident and external customer number.
 */
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Newtonsoft.Json;
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class VasWebApiPayMethod : IWebApiPayMethod
	{
		[JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
		public ChargeCardTypeEnum? ChargeCardType { get; set; }
		public string Holder { get; set; }
		public DateTime? CardValidUntil { get; set; }
		public string ExternalReferenceNumber { get; set; }
		public string Info { get; set; }
		public string Ident { get; set; }
		public string ExternalCustomerNumber { get; set; }

		/// <summary>
		/// Unlike ChargeCardType this enum is not nullable, so it always holds a value, the enum's
		/// default when nothing is sent.
		/// </summary>
		[JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
		public PayMethodModeEnum PayMethodMode { get; set; }
	}
}
