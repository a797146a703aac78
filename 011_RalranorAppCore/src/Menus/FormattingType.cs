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
        Vehicle
    }
}
