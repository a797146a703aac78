/*
 * Holds shape settings for text inputs: rounded corners with radius 8, a border width of 1,
 * suggestions on, no horizontal inset and a vertical inset of 5, with a shared default instance.
 */
namespace Ralranor.App.Common.Models
{
    public class TextInputStyleModel
    {
        public static TextInputStyleModel DEFAULT = new TextInputStyleModel();

        public bool IsRounded { get; set; } = true;
        public float CornerRadius { get; set; } = 8;
        public int BorderWidth { get; set; } = 1;
        public bool ShowSuggestions { get; set; } = true;
        public int ContentInsetsHorizontal { get; set; }
        public int ContentInsetsVertical { get; set; } = 5;
    }
}
