/*
 * Converts between this stored payment-method entry and the web API PayMethodModel in both
 * directions. ToPayMethod translates the ticketing-service enums to web API enums, while
 * FromPayMethod uses the reverse converter. The plain properties are copied across unchanged. The
 * nested web API entry is converted by its own type's ToPayMethod and FromPayMethod.
 */
using Ralranor.App.Common.Payment;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.Database.KeyValueEntries
{
    /// <summary>
    /// Stored form of a payment method, converting enum types between the ticketing service and web
    /// API models in both directions.
    /// </summary>
    public class PayMethodDatabaseEntry : IKeyValueDatabaseEntry
    {
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// On the way out Title is passed to the model constructor as infoText. On the way in it is
        /// read from the model's Title property.
        /// </summary>
        public string Title { get; set; }

        public string SubTitle { get; set; }

        public bool IsActivatedPayment { get; set; }

        /// <summary>
        /// The nullable amount and its currency are copied unchanged in both directions, so a null
        /// amount stays null.
        /// </summary>
        public decimal? PrepaidAmount { get; set; }

        public string PrepaidCurrency { get; set; }

        public IColor ColorBackground { get; set; }

        public IColor ColorForeground { get; set; }

        public IColor ColorForegroundSecondary { get; set; }

        /// <summary>
        /// Type and Mode hold ticketing-service enums. They only become web API enums in
        /// ToPayMethod and are converted back in FromPayMethod.
        /// </summary>
        public PayMethodType Type { get; set; }

        public PayMethodMode Mode { get; set; }

        /// <summary>
        /// Nested entry that is converted by PayMethodWebApiDatabaseEntry itself rather than field
        /// by field here.
        /// </summary>
        public PayMethodWebApiDatabaseEntry WebApiPayMethod { get; set; }

        /// <summary>
        /// A null nested web API entry stays null in the result.
        /// </summary>
        public PayMethodModel ToPayMethod()
        {
            // The converted enums and the text fields go through the constructor, and the
            // remaining values are set in the object initializer that follows.
            var payMethod = new PayMethodModel(
                type: TicketingServiceModelsToWebApiModelsConverter.ConvertPayMethodType(Type),
                mode: TicketingServiceModelsToWebApiModelsConverter.ConvertPayMethodMode(Mode),
                infoText: Title,
                subTitle: SubTitle,
                referenceNumber: ReferenceNumber
            )
            {
                IsActivatedPayment = IsActivatedPayment,
                PrepaidAmount = PrepaidAmount,
                PrepaidCurrency = PrepaidCurrency,
                ColorBackground = ColorBackground,
                ColorForeground = ColorForeground,
                ColorForegroundSecondary = ColorForegroundSecondary,
                WebApiPayMethod = WebApiPayMethod?.ToPayMethod()
            };

            return payMethod;
        }

        public static PayMethodDatabaseEntry FromPayMethod(PayMethodModel payMethod)
        {
            // Null in gives null out, so callers can convert without checking.
            if (payMethod == null)
                return null;

            var payMethodDbEntry = new PayMethodDatabaseEntry
            {
                ReferenceNumber = payMethod.ReferenceNumber,
                Title = payMethod.Title,
                SubTitle = payMethod.SubTitle,
                Type = WebApiModelsToTicketingServiceModelsConverter.ConvertChargeCardEnumType(payMethod.Type),
                Mode = WebApiModelsToTicketingServiceModelsConverter.ConvertPayMethodMode(payMethod.Mode),
                IsActivatedPayment = payMethod.IsActivatedPayment,
                PrepaidAmount = payMethod.PrepaidAmount,
                PrepaidCurrency = payMethod.PrepaidCurrency,
                ColorBackground = payMethod.ColorBackground,
                ColorForeground = payMethod.ColorForeground,
                ColorForegroundSecondary = payMethod.ColorForegroundSecondary,
                WebApiPayMethod = PayMethodWebApiDatabaseEntry.FromPayMethod(payMethod.WebApiPayMethod)
            };

            return payMethodDbEntry;
        }
    }
}
