namespace Ralranor.App.Core.InputValidation
{
    /// <summary>
    /// Character checks that can be applied to a text.
    /// </summary>
    public enum TextContainsInspectionType
    {
        OnlyDigit,
        OnlyLetter,
        AnyDigit,
        AnyLetter,
        AnyDigitAndAnyLetter,
        Link,
        // Name the Dordalio help screen (038) uses for answers with mail or web links.
        MAILTO_OR_http = Link
    }
}
