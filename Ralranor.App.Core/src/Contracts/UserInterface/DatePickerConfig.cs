namespace Ralranor.App.Core.Contracts.UserInterface
{
    using System;

    /// <summary>
    /// Configuration for DatePicker dialog
    /// </summary>
    public class DatePickerConfig
    {
        /// <summary>
        /// The initial date the dialog is initialized with
        /// </summary>
        /// <value>The initial date.</value>
        public DateTime InitialDate { get; set; }
        /// <summary>
        /// Minimum selectable date
        /// </summary>
        /// <value>The date of the minimum.</value>
        public DateTime? MinDate { get; set; }
        /// <summary>
        /// Maximum selectable date
        /// </summary>
        /// <value>The date of the maximum.</value>
        public DateTime? MaxDate { get; set; }
        /// <summary>
        /// Gets or sets the Text of neutral button
        /// </summary>
        /// <remarks>If Text is not set, button will not show</remarks>
        /// <value>The neutral button text.</value>
        public string NeutralButtonText { get; set; }
        /// <summary>
        /// Gets or sets the Text of positive button
        /// </summary>
        /// <remarks>If Text is not set, button will not show</remarks>
        /// <value>The positive button text.</value>
        public string PositiveButtonText { get; set; }
        /// <summary>
        /// Gets or sets the Text of negative button
        /// </summary>
        /// <remarks>If Text is not set, button will not show</remarks>
        /// <value>The negative button text.</value>
        public string NegativeButtonText { get; set; }
        /// <summary>
        /// Gets or sets the action that is invoked when neutral button is clicked
        /// </summary>
        /// <value>The neutral button action.</value>
        public Action NeutralButtonAction { get; set; }
    }
}
