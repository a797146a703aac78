namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Text formatting rules used by menu inputs.
    /// </summary>
    public enum FormattingType
    {
        AllCaps,
        OnlyFirstCharOfFirstWord,
        FirstCharEveryWord,
        BirthDate,
        Sepa,
        Vehicle,
        // Custom: the item brings its own input formatter; DateFormat: the brand's registration screen (005) formats a birth date.
        Custom,
        DateFormat = BirthDate,
        // Names the Dordalio brand (038) uses; aliases share the value of the member they name.
        DateOfBirth = BirthDate, NumberWithDividerPoint = BirthDate
    }
}
