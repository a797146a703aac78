/*
 * Stores a web API pay method as a key-value database record and turns it back into a
 * VasWebApiPayMethod. The two enum fields cross between the ticketing-service and web API models
 * through static converter classes, one in each direction. Holder, card validity, reference and
 * customer numbers, Ident and Info are copied unchanged both ways.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.Database.KeyValueEntries
{
    public class PayMethodWebApiDatabaseEntry : IKeyValueDatabaseEntry
    {
        public string Holder { get; set; }

        public DateTime? CardValidUntil { get; set; }

        public string ExternalReferenceNumber { get; set; }

        public string Info { get; set; }

        public string Ident { get; set; }

        public string ExternalCustomerNumber { get; set; }

        /// <summary>
        /// This field is kept in the ticketing-service enum. ToPayMethod converts it with
        /// ConvertPayMethodType, and FromPayMethod fills it with ConvertChargeCardEnumType.
        /// </summary>
        public PayMethodType ChargeCardType { get; set; }

        public PayMethodMode PayMethodMode { get; set; }

        /// <summary>
        /// This always returns a new object and has no null guard, because it reads only this
        /// entry's own fields. Any failure would come from the converter calls.
        /// </summary>
        public VasWebApiPayMethod ToPayMethod()
        {
            var payMethod = new VasWebApiPayMethod()
            {
                ChargeCardType = TicketingServiceModelsToWebApiModelsConverter.ConvertPayMethodType(ChargeCardType),
                PayMethodMode = TicketingServiceModelsToWebApiModelsConverter.ConvertPayMethodMode(PayMethodMode),
                Holder = Holder,
                CardValidUntil = CardValidUntil,
                ExternalCustomerNumber = ExternalCustomerNumber,
                ExternalReferenceNumber = ExternalReferenceNumber,
                Ident = Ident,
                Info = Info
            };

            return payMethod;
        }

        public static PayMethodWebApiDatabaseEntry FromPayMethod(VasWebApiPayMethod payMethod)
        {
            // A null pay method gives a null entry instead of an entry with empty fields.
            if (payMethod == null)
                return null;

            var payMethodDbEntry = new PayMethodWebApiDatabaseEntry
            {
                ChargeCardType = WebApiModelsToTicketingServiceModelsConverter.ConvertChargeCardEnumType(payMethod.ChargeCardType),
                PayMethodMode = WebApiModelsToTicketingServiceModelsConverter.ConvertPayMethodMode(payMethod.PayMethodMode),
                Holder = payMethod.Holder,
                CardValidUntil = payMethod.CardValidUntil,
                ExternalCustomerNumber = payMethod.ExternalCustomerNumber,
                ExternalReferenceNumber = payMethod.ExternalReferenceNumber,
                Ident = payMethod.Ident,
                Info = payMethod.Info
            };

            return payMethodDbEntry;
        }
    }
}
