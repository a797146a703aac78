using System;

namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Flags enum: values are bits and may be combined; All covers all four.
    /// </summary>
    [Flags]
    public enum LinkingType
    {
        WebUrls = 1,
        EmailAddresses = 2,
        PhoneNumbers = 4,
        MapAddresses = 8,
        All = WebUrls | EmailAddresses | PhoneNumbers | MapAddresses,
        // No links are detected (the brand's profile screen, 005).
        BlockLink = 0,
    }
}
