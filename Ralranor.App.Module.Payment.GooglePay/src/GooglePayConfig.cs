/*
 * Holds settings for the Google Pay provider. The provider reads only UnknownError, and uses it as
 * the user-facing text for every failed registration.
 */
using Ralranor.Api.Core.Contracts;
using System;

namespace Ralranor.App.Module.Payment.GooglePay
{
    public class GooglePayConfig
    {
        public ITextResource UnknownError { get; set; }
        public ITextResource TimeOutError { get; set; }
        public ITextResource ConnectionLossError { get; set; }
        public string MerchantName { get; set; }
        public bool GuestCheckOutRequestAddress { get; set; }
        /// <summary>
        /// These are delegates, so each id is produced whenever a caller invokes them.
        /// </summary>
        public Func<string> GetMerchantId { get; set; }
        public Func<string> GetPayPalMerchantId { get; set; }
    }
}
