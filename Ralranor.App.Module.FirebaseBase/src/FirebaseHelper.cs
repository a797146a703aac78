/*
 * Static, stateless helpers that turn app values into lowercase parameter values. They map a
 * page-visit enum to a FirebaseCustomDimensionsValues constant, combine platform and version into
 * one token, and join a field name and error message into one token. Calls need no order.
 */
using System;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.UserTracking;

namespace Ralranor.App.Module.FirebaseBase
{
    public class FirebaseHelper
    {
        public static string ConvertPageVisitType(ProductPageVisitType type, Platform platform)
        {
            switch (type)
            {
                case ProductPageVisitType.Standard:
                    return FirebaseCustomDimensionsValues.PageVisitTypeStandard;
                case ProductPageVisitType.Shortcut:
                    // Only Android maps to "shortcut"; any other Platform value gets "3dtouch".
                    return platform != Platform.Android ? FirebaseCustomDimensionsValues.PageVisitType3DTouch : FirebaseCustomDimensionsValues.PageVisitTypeShortcut;
                case ProductPageVisitType.Recent:
                    return FirebaseCustomDimensionsValues.PageVisitTypeRecent;
                case ProductPageVisitType.BuyAgain:
                    return FirebaseCustomDimensionsValues.PageVisitTypeBuyAgain;
                case ProductPageVisitType.Favorite:
                    return FirebaseCustomDimensionsValues.PageVisitTypeFavorite;
                // Any unlisted enum value falls back to the standard value, so the result is never
                // null.
                default:
                    return FirebaseCustomDimensionsValues.PageVisitTypeStandard;
            }
        }

        public static string GetAppVersion(Platform platform, string appVersion)
        {
            // Android with "2.3.1" gives "android_2_3_1". A null appVersion throws at Replace.
            return platform.ToString().ToLowerInvariant() + "_" + appVersion.Replace(".", "_");
        }

        public static string ConvertInputError(string fieldName, string errorMessage)
        {
            var error = fieldName + " " + errorMessage;
            // "Zip Code" and "Is Invalid" give "zip_code_is_invalid". Only spaces become
            // underscores, so tabs and punctuation stay as they are.
            return error.ToLowerInvariant().Replace(" ", "_");
        }

    }
}
