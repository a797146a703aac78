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
        Link
    }
}
