/*
 * Holds a numeric stepper's value, bounds, step size and description as change-tracked properties.
 * The constructor gives a 0 to 100 range starting at 0 and leaves StepValue unset. No setter
 * clamps Value to the bounds.
 */
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    public class StepperMenuItem : MenuItem
    {
        public StepperMenuItem()
        {
            MinimumValue = 0;
            MaximumValue = 100;
            Value = 0;
        }

        public double Value
        {
            get => Get<double>();
            set => Set(value);
        }

        public double MinimumValue
        {
            get => Get<double>();
            set => Set(value);
        }

        public double MaximumValue
        {
            get => Get<double>();
            set => Set(value);
        }

        public double StepValue
        {
            get => Get<double>();
            set => Set(value);
        }

        public string Description
        {
            get => Get<string>();
            set => Set(value);
        }
    }
}
