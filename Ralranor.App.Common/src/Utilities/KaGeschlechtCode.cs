namespace Ralranor.App.Common.Utilities
{
    /// <summary>
    /// Codes for person details.
    /// </summary>
    public enum KaGeschlechtCode
    {
        /// <summary>
        /// The numeric codes are explicit so that stored or sent values keep their meaning.
        /// </summary>
        KeineAngabe = 0,
        Mann = 1,
        Frau = 2,
        Unspezifiziert = 3
    }
}
