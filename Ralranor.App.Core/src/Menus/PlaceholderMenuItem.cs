/*
 * Menu item whose only data is Spacing, which its protected constructor sets to 40.
 */
namespace Ralranor.App.Core.Menus
{
    public class PlaceholderMenuItem : MenuItem
    {
        protected PlaceholderMenuItem()
        {
            Spacing = 40;
        }

        public float Spacing
        {
            get => Get<float>();
            set => Set(value);
        }
    }
}
