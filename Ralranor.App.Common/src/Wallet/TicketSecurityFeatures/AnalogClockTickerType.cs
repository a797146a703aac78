/*
 * Names three ticker granularities, second, minute and hour; Second is 0 and so is the default.
 */
namespace Ralranor.App.Common.Wallet.TicketSecurityFeatures
{
    public enum AnalogClockTickerType
    {
        Second,

        Minute,

        Hour
    }
}
