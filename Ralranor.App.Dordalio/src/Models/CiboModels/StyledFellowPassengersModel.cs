/*
 * Holds three steppers for choosing how many adults, children and bicycles travel. Any change in a
 * stepper is forwarded as a change of this item, so bindings on the parent item update. Reset puts
 * all three steppers back to their starting values.
 */
using Ralranor.App.Dordalio.Models.ColorsModel;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.Models.CiboModels
{
    public class StyledFellowPassengersModel : MenuItem, IStyledMenuItem<FellowPassengersColorModel>
    {
        /// <summary>
        /// Each initial value is also its stepper's minimum, so the adult stepper starts at one and
        /// cannot go lower. Reset returns every stepper to its lowest allowed value.
        /// </summary>
        private const double AdultInitialValue = 1;
        private const double ChildrenInitialValue = 0;
        private const double BicycleInitialValue = 0;

        public FellowPassengersColorModel Colors { get; set; }

        public StyledFellowPassengersModel(FellowPassengersColorModel colors = null)
        {
            Colors = colors ?? FellowPassengersColorModel.DEFAULT;

            // All three steppers allow up to 11 in steps of one; their labels are looked up from
            // resources once, when the item is built.
            AdultsStepper = new StyledStepperMenuItem(null)
            {
                MinimumValue = AdultInitialValue,
                MaximumValue = 11,
                Value = AdultInitialValue,
                StepValue = 1,
                Description = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_ADULTS)
            };

            ChildrenStepper = new StyledStepperMenuItem(null)
            {
                MinimumValue = ChildrenInitialValue,
                MaximumValue = 11,
                Value = ChildrenInitialValue,
                StepValue = 1,
                Description = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_CHILDREN)
            };

            BicycleStepper = new StyledStepperMenuItem(null)
            {
                MinimumValue = BicycleInitialValue,
                MaximumValue = 11,
                Value = BicycleInitialValue,
                StepValue = 1,
                Description = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_BICYCLES)
            };

            // Whatever property of a stepper changes, this item reports the stepper property
            // itself as changed, without passing on which inner property it was.
            AdultsStepper.PropertyChanged +=
                (s, e) => OnPropertyChanged(nameof(AdultsStepper));
            ChildrenStepper.PropertyChanged +=
                (s, e) => OnPropertyChanged(nameof(ChildrenStepper));
            BicycleStepper.PropertyChanged +=
                (s, e) => OnPropertyChanged(nameof(BicycleStepper));
        }

        public IColor BackgroundColor => Colors.BackgroundColor;
        public IColor DividerColor => Colors.DividerColor;

        public StyledStepperMenuItem AdultsStepper { get; }
        public StyledStepperMenuItem ChildrenStepper { get; }
        public StyledStepperMenuItem BicycleStepper { get; }

        public void Reset()
        {
            AdultsStepper.Value = AdultInitialValue;
            ChildrenStepper.Value = ChildrenInitialValue;
            BicycleStepper.Value = BicycleInitialValue;
        }
    }
}
