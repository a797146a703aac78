namespace Ralranor.App.Core.Contracts.UserInterface
{
    /// <summary>
    /// Wraps a single presentation option
    /// </summary>
    public class PresentationOption
    {
        /// <summary>
        /// Constructor setting the <see cref="P:Ralranor.App.Core.Contracts.UserInterface.PresentationOption.OptionType"/> and
        /// the transfered value
        /// </summary>
        /// <param name="optionType">Option type.</param>
        /// <param name="value">Value.</param>
        public PresentationOption(OptionType optionType, object value = null)
        {
            // Value defaults to null for options without a payload. Its runtime type is not
            // checked against OptionType here.
            Value = value;
            OptionType = optionType;
        }

        /// <summary>
        /// The type of option to be performed on the presentation
        /// </summary>
        /// <value>The type of the option.</value>
        public OptionType OptionType { get; }

        /// <summary>
        /// The optional value for the option
        /// </summary>
        /// <value>The value.</value>
        public object Value { get; }
    }
}
