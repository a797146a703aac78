/*
 * Value-type pair of pay-method type and mode; copies are independent, and default leaves both at
 * enum value 0.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public struct PayMethodDefinition
    {
        public PayMethodType Type { get; set; }
        public PayMethodMode Mode { get; set; }
    }
}
