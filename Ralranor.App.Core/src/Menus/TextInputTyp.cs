namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Keyboard or field kinds for text input.
    /// </summary>
    public enum TextInputTyp
    {
        StandardTextField,
        PasswordField,
        NumbersAndPunctationsField,
        NumberField,
        PhonenumberField,
        MailField,
        ASCII,
        // Names the app (007) uses; aliases share the value of the member they name.
        Alphabetic = StandardTextField,
        Default = StandardTextField,
        Name = StandardTextField,
        Password = PasswordField,
        Email = MailField,
        Numeric = NumberField,
        NUMERIC = NumberField,
        PHONE = PhonenumberField,
        Time = NumbersAndPunctationsField,
        DATE = NumbersAndPunctationsField,
        // Names the brand's profile and registration screens (005) use.
        Number = NumberField,
        NumberPad = NumberField,
        DatePicker = NumbersAndPunctationsField,
        // Names the Dordalio brand (038) uses; aliases share the value of the member they name.
        Date = NumbersAndPunctationsField, DateTime = NumbersAndPunctationsField, DateOfBirthPatternMask = NumbersAndPunctationsField, EMail = MailField, Numerical = NumberField
    }
}
