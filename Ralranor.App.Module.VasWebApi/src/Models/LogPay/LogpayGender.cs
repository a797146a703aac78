/*
 * Gender values with implicit numbers: Male 0, Female 1, Divers 2.
 */
namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    public enum LogpayGender
    {
        Male,
        Female,
        Divers
    }
}
