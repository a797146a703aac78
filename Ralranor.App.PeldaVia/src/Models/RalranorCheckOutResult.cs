/*
 * Check-out outcome holding check-out and check-in data, built directly or from the event
 * arguments.
 */
using Ralranor.App.PeldaVia.Models.EventArguments;

namespace Ralranor.App.PeldaVia.Models
{
    public class RalranorCheckOutResult
    {
        public RalranorCheckOutResult(CiboCheckOutData checkOutData, CiboCheckInData checkInData)
        {
            CheckOutData = checkOutData;
            CheckInData = checkInData;
        }

        /// <summary>
        /// A null args object yields a result with both properties null instead of throwing.
        /// </summary>
        public RalranorCheckOutResult(CiboCheckOutArgs checkOutArgs)
        {
            CheckOutData = checkOutArgs?.CheckOutData;
            CheckInData = checkOutArgs?.CheckInData;
        }

        public CiboCheckOutData CheckOutData { get; }

        public CiboCheckInData CheckInData { get; }
    }
}
