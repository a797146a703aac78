/*
 * Default button shape values: rounded corners with radius 8, a border width of 1, and content
 * insets of 8 horizontally and 12 vertically.
 */
namespace Ralranor.App.Common.Models
{
    public class ButtonStyleModel
    {
        public ButtonStyleModel()
        {

        }

        /// <summary>
        /// Shared instance; setting its properties changes the values for every caller that reads
        /// DEFAULT.
        /// </summary>
        public static ButtonStyleModel DEFAULT = new ButtonStyleModel();

        public bool IsRounded { get; set; } = true;
        public float CornerRadius { get; set; } = 8;
        public int BorderWidth { get; set; } = 1;
        public float ContentInsetsHorizontal { get; set; } = 8;
        public float ContentInsetsVertical { get; set; } = 12;
    }
}
