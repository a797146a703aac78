/*
 * Three issuer codes, implicitly numbered 0 to 2 in order.
 */
namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    public enum LogpayCreditCardIssuer
    {
        AMX,
        MST,
        VIS
    }
}
