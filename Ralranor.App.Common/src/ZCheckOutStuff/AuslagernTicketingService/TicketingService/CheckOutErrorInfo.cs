/*
 * A mutable value pair of test automation id and error text; its default value leaves both fields
 * null.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService
{
    public struct CheckOutErrorInfo
    {
        public IUITestAutomationId TestAutomationId;

        public string ErrorText;
    }
}
