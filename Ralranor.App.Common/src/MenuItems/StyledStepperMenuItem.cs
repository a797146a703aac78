/*
 * Adds a styled stepper item with plus and minus commands that move Value by one. Value stays
 * within MinimumValue and MaximumValue. The header text color comes from the model's description
 * text color, and the plus and minus icons are always the two fixed ticket-amount images.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledStepperMenuItem : StepperMenuItem, IStyledMenuItem<StepperColorsModel>
    {
        public ICommand AddCommand
        {
            get;
            private set;
        }

        public ICommand SubtractCommand
        {
            get;
            private set;
        }

        public IColor BackgroundColor
        {
            get
            {
                return Colors.BackgroundColor;
            }
        }

        /// <summary>
        /// The header uses DescriptionTextColor; the color model has no separate header color.
        /// </summary>
        public IColor HeaderTextColor
        {
            get
            {
                return Colors.DescriptionTextColor;
            }
        }

        public IImage PlusImage
        {
            get
            {
                return CommonImageRessource.ICON_TICKET_AMOUNT_PLUS;
            }
        }

        public IImage MinusImage
        {
            get
            {
                return CommonImageRessource.ICON_TICKET_AMOUNT_MINUS;
            }
        }

        public StepperColorsModel Colors { get; set; }

        public StyledStepperMenuItem(StepperColorsModel colors = null)
        {
            Colors = colors ?? StepperColorsModel.DEFAULT;

            // Subtraction only happens while Value is strictly above the minimum. For example,
            // with minimum 1 and Value 2, a tap gives 1, and the next tap does nothing.
            SubtractCommand = new ActionCommand(() => {
                if (Value > MinimumValue) {
                    Value -= 1;
                }
            });

            // Addition only happens while Value is strictly below the maximum. For example, with
            // maximum 5 and Value 5, a tap leaves Value at 5.
            AddCommand = new ActionCommand(() => {
                if (Value < MaximumValue)
                {
                    Value += 1;
                }
            });
        }
    }
}
