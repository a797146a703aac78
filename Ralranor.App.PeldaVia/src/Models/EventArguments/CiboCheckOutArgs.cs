/*
 * Read-only pair of check-out and check-in data for OnDidCheckOutEvent handlers; the constructor
 * accepts nulls without checking.
 */
using System;

namespace Ralranor.App.PeldaVia.Models.EventArguments
{
    public class CiboCheckOutArgs : EventArgs
    {
        public CiboCheckOutArgs(CiboCheckOutData checkOutData, CiboCheckInData checkInData) 
        {
            CheckOutData = checkOutData;
            CheckInData = checkInData;
        }

        public CiboCheckOutData CheckOutData { get; }

        public CiboCheckInData CheckInData { get; }
    }
}
