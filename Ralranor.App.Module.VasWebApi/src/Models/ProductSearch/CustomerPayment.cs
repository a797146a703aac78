/*
 * Holds one customer payment method as flat, unvalidated values: bank account fields, card fields,
 * reference number and a standard-payment flag.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class CustomerPayment
    {
        public string Ident { get; set; }
        public string BankCodeNumber { get; set; }
        public string BankName { get; set; }
        public string Bic { get; set; }
        public string Iban { get; set; }
        public string Holder { get; set; }
        /// <summary>
        /// Card expiry and the ValidFrom and ValidUntil dates are kept as raw strings, so this
        /// model does no date parsing or checking.
        /// </summary>
        public string CardValidUntil { get; set; }
        public string CardNumber { get; set; }
        public string AccountNumber { get; set; }
        public bool StandardPayment { get; set; }
        /// <summary>
        /// PaymentType, ChargeCardType and PaymentState are plain ints, and nothing here limits
        /// their range.
        /// </summary>
        public int PaymentType { get; set; }
        public int ChargeCardType { get; set; }
        public int PaymentState { get; set; }
        public string ValidFrom { get; set; }
        public string ValidUntil { get; set; }
        public string ReferenceNumber { get; set; }

    }
}
