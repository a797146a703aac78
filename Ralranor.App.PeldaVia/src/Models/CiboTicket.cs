/*
 * Builds a ticket from raw strings, keeps them as given, and adds parsed validity times and a
 * barcode image. DoCopy is the only way to create a ticket because the constructor is private. It
 * parses both validity strings and shifts each parsed time by the difference returned from
 * BasePeldaViaService.CalculateUtcTimeDifference.
 */
using Ralranor.App.PeldaVia.Services;
using System;
using System.Globalization;
using Ralranor.App.Common.BarcodeImplemantation;

namespace Ralranor.App.PeldaVia.Models
{
    public class CiboTicket
    {
        private CiboTicket() { }

        public static CiboTicket DoCopy(
            string qrCode, string tripId, string validFrom, string validTo, 
            string holder, string dob, string gender, 
            string tariffScopeArea, string[] tariffScope
        )
        {
            CiboTicket ticket = new CiboTicket()
            {
                QrCode = qrCode,
                TripId = tripId,
                ValidFrom = validFrom,
                ValidTo = validTo,
                Holder = holder,
                Dob = dob,
                Gender = gender,
                TariffScopeArea = tariffScopeArea,
                TariffScope = tariffScope
            };

            // Fetched once and applied to both validity times, so both get the same shift.
            TimeSpan timeDifference = BasePeldaViaService.CalculateUtcTimeDifference();

            // Invariant culture keeps parsing independent of the device locale. RoundtripKind
            // keeps the Kind implied by the text: a trailing Z gives Utc and no offset gives
            // Unspecified. If parsing fails, the nullable property stays null.
            if (DateTime.TryParse(validFrom, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime validFromDateTime))
            {
                if (timeDifference.TotalSeconds > 0)
                {
                    ticket.ValidFromDateTime = validFromDateTime + timeDifference;
                }
                else
                {
                    ticket.ValidFromDateTime = validFromDateTime - timeDifference;
                }
            }

            if (DateTime.TryParse(validTo, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime validToDateTime))
            {
                if (timeDifference.TotalSeconds > 0)
                {
                    ticket.ValidToDateTime = validToDateTime + timeDifference;
                }
                else
                {
                    ticket.ValidToDateTime = validToDateTime - timeDifference;
                }
            }

            ticket.BarCode = new Base64Image(qrCode);

            return ticket;
        }

        public string TariffScopeArea { get; set; }

        public string[] TariffScope { get; set; }

        public string TripId { get; set; }

        public string QrCode { get; set; }

        public string Holder { get; set; }

        public string Gender { get; set; }

        public string Dob { get; set; }

        public string ValidFrom { get; set; }

        public string ValidTo { get; set; }

        /// <summary>
        /// Null when ValidFrom could not be parsed; the raw string is still available in ValidFrom.
        /// </summary>
        public DateTime? ValidFromDateTime { get; private set; }

        public DateTime? ValidToDateTime { get; private set; }

        public Base64Image BarCode { get; private set; }
    }
}
