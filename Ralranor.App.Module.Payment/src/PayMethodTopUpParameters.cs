/*
 * Single pay-method id holder; it does not derive from PayMethodParameters.
 */
namespace Ralranor.App.Module.Payment
{
    public class PayMethodTopUpParameters 
    {
        public string PayMethodId { get;set; }
    }
}
