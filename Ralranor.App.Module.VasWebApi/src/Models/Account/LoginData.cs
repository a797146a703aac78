/*
 * Holds a login result: a token with its expiry, the customer, addresses, a pseudonymous flag and
 * the API version, which compares itself against a major.minor.patch triple.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class LoginData
    {
        public string Token { get; set; }

        public DateTime ExpirationDate { get; set; }

        public Customer Customer { get; set; }

        public ApiVersionInformation ApiVersion { get; set; }

        public bool IsPseudonymous { get; set; }

        public IEnumerable<Address> Addresses { get; set; }
    }

    public class ApiVersionInformation
    {
        public string Number { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Patch { get; set; }
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// The first differing part decides, checked as Major, then Minor, then Patch: 2.0.0
        /// against (1,9,9) is true on Major, and 1.2.3 against (1,2,4) is false on Patch. The
        /// Number string is ignored.
        /// </summary>
        public bool IsGreaterOrEqual(int major, int minor, int patch)
        {
            if (Major != major)
                return Major > major;
            if (Minor != minor)
                return Minor > minor;
            return Patch >= patch;
        }
    }
}
