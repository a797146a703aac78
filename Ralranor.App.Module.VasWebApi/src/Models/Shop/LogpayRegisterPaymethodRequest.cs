/*
 * Carries the data for registering a pay method: card type, holder, card expiry, third-party
 * confirmation, external customer id and reference number, and an info text. The card type is read
 * through TolerantEnumConverter, and the nullable fields can stay unset, while
 * ConfirmAndGetOnServer, a plain bool, is false unless sent.
 */
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Newtonsoft.Json;
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class LogpayRegisterPaymethodRequest
	{
		[JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
		public ChargeCardTypeEnum? ChargeCardType { get; set; }
		public string Holder { get; set; }
		public DateTime? CardValidUntil { get; set; }
		public bool? ConfirmedByThirdParty { get; set; }
		public string ExternalCustomerId { get; set; }
		public string ExternalReferenceNumber { get; set; }
		public string Info { get; set; }
		public bool ConfirmAndGetOnServer { get; set; }
	}
}
