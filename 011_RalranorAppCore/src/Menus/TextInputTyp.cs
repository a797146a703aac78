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
        ASCII
    }
}
