/*
 * Treats two nullable doubles as equal when both are null or when they differ by strictly less
 * than epsilon; 1.0 and 1.00000005 match by default, and a single null never does.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.WebApi
{
    public static class EqualityHelper
    {
        public static bool CompareNullableDoubles(this double? value1, double? value2, double epsilon = 0.0000001)
        {
            if (value1 != null)
                if (value2 != null)
                    return Math.Abs((double)value1 - (double)value2) < epsilon;

            if (value1 != null || value2 != null)
                return false;

            return true;
        }
    }
}
