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
        DATE = NumbersAndPunctationsField
    }
}
