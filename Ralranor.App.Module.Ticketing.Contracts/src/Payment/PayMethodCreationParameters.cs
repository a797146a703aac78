/*
 * Holds a pay-method type and mode. The single constructor requires both, and they remain publicly
 * settable afterwards.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public class PayMethodCreationParameters : IPayMethodCreationParameters
    {
        public PayMethodType Type { get; set; }

        public PayMethodMode Mode { get; set; }

        public PayMethodCreationParameters(PayMethodType type, PayMethodMode mode)
        {
            Type = type;
            Mode = mode;
        }
    }
}
