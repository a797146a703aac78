/*
 * Reports whether a pay method registration succeeded; the value is fixed once constructed.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class PayMethodResult
	{
		public PayMethodResult(bool registrationSuccessfull)
		{
			RegistrationSuccessfull = registrationSuccessfull;
		}
		public bool RegistrationSuccessfull { get; }
	}
}
