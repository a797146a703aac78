/*
 * Returns the support email address and phone number resource strings for the company type in
 * DordalioCommonInitialization.CurrentType. Both methods switch over the same five company types
 * and pick the matching resource key. Any other type throws ArgumentOutOfRangeException.
 */
using System;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Dordalio.Utilities
{
    public static class DordalioClientMappingHelper
    {
        public static string GetCurrentEMailAddress(IAppContext app)
        {
            // CurrentType is read on every call, so the result follows the company type that is
            // set at call time.
            switch (DordalioCommonInitialization.CurrentType)
            {
                // CalsaNix is mapped to the PRIRITO resource keys in both methods.
                case TransportationCompanyType.CalsaNix:
                    return app.GetResString(DordalioText.HELP_EMAIL_SUPPORT_PRIRITO);
                case TransportationCompanyType.Jalsavio:
                    return app.GetResString(DordalioText.HELP_EMAIL_SUPPORT_JALSAVIO);
                case TransportationCompanyType.Valravel:
                    return app.GetResString(DordalioText.HELP_EMAIL_SUPPORT_VALRAVEL);
                case TransportationCompanyType.Bralaza:
                    return app.GetResString(DordalioText.HELP_EMAIL_SUPPORT_BRALAZA);
                case TransportationCompanyType.Ralvatia:
                    return app.GetResString(DordalioText.HELP_EMAIL_SUPPORT_RALVATIA);
                default:
                    // An unlisted company type throws here instead of returning an empty string.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static string GetCurrentPhoneNumber(IAppContext app)
        {
            switch (DordalioCommonInitialization.CurrentType)
            {
                case TransportationCompanyType.CalsaNix:
                    return app.GetResString(DordalioText.HELP_TELEPHONE_PRIRITO);
                case TransportationCompanyType.Jalsavio:
                    return app.GetResString(DordalioText.HELP_TELEPHONE_JALSAVIO);
                case TransportationCompanyType.Valravel:
                    return app.GetResString(DordalioText.HELP_TELEPHONE_VALRAVEL);
                case TransportationCompanyType.Bralaza:
                    return app.GetResString(DordalioText.HELP_TELEPHONE_BRALAZA);
                case TransportationCompanyType.Ralvatia:
                    return app.GetResString(DordalioText.HELP_TELEPHONE_RALVATIA);
                default:
                    // Any company type added to the enum needs a case in both methods, or both
                    // calls throw for it.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
