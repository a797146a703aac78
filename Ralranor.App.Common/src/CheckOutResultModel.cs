/*
 * Holds the state of one checkout. The price, the tickets and the review-button text are fixed
 * when the object is built. The result code, buyer details, consent flags, payment choice and
 * guest-checkout data are filled in as the flow goes on. SingleCheckOutTypeModel passes the object
 * into each workflow delegate and gets a model back with the error code.
 */
using System.Collections.Generic;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using System;
using Ralranor.App.Module.Payment;

namespace Ralranor.App.Common
{
    public class CheckOutResultModel
    {
        /// <summary>
        /// The list reference is stored as passed, not copied, so the caller's later changes to
        /// that list show through Products.
        /// </summary>
        public CheckOutResultModel(string reviewButtonText, decimal price, List<SingleTicketModel> products)
        {
            ReviewButtonText = reviewButtonText;
            Price = price;
            Products = products;
        }

        public CheckOutResultCode Code { get; set; }
        public Gender? UserGender { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public DateTime? Birthdate { get; set; }
        public bool GeneralTermsAndConditionsAcceptance { get; set; }
        public bool DataProtectionRulesAcceptance { get; set; }
        public string PayMethodName { get; set; }
        public string ReviewButtonText { get;  }
        public CheckOutType SelectedCheckOutType { get; set; }
        public string OrderAcceptanceMail { get; set; }

        public decimal Price { get; }
        public List<SingleTicketModel> Products { get; }

        public IGuestCheckoutRegisterPayMethodInfo GuestCheckoutRegisterData { get; set; }

        public IGuestCheckoutPaymentProvider GuestCheckoutPaymentProvider { get; set; }
    }
}
