/*
 * Carries a credit amount as a decimal together with its currency string.
 */
namespace Ralranor.App.Module.Payment
{
    public class CreditQueryResult
    {
        public decimal Credit { get; set; }
        public string Currency { get; set; }
    }
}
