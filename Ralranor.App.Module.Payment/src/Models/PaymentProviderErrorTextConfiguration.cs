/*
 * Text resources a payment provider shows for failures: registration, unknown, missing browser,
 * time-out, invalid pay method and connection-loss errors.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Payment.Models
{
	public class PaymentProviderErrorTextConfiguration
	{
		public ITextResource WebApiRegisterError { get; set; }

		public ITextResource UnknownError { get; set; }

		public ITextResource NoBrowserFoundError { get; set; }

		public ITextResource TimeOutError { get; set; }

		public ITextResource InvalidPaymethod { get; set; }

		public ITextResource ConnectionLossError { get; set; }
	}
}
