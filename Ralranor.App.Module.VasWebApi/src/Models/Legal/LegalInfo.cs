/*
 * Holds the update date of each of the three legal texts: terms, privacy policy and tracking info.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Legal
{
    public class LegalInfo
    {
        public DateTime TermsUpdateDate { get; set; }
        public DateTime PrivacyPolicyUpdateDate { get; set; }
        public DateTime TrackingInfoUpdateDate { get; set; }
    }
}
