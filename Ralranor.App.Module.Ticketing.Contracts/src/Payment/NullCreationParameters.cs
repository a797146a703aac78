/*
 * Creation parameters preset through the base constructor to PayMethodType.Null and
 * PayMethodMode.Unknown; the inherited setters can still change them.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public class NullCreationParameters : PayMethodCreationParameters
    {
        public NullCreationParameters()
            : base(PayMethodType.Null, PayMethodMode.Unknown)
        {
        }
        
    }
}
