/*
 * The base styled button used by the navigation and license items. It adds a color model, an
 * optional title image and an optional navigation image, and an optional width and height for each
 * image. All image and size values are kept in the item's Get/Set property store. HasTitleImage
 * and HasNavImage are worked out from whether the matching image is set, so the view can hide an
 * empty image slot.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledSimpleButtonMenuItem : ButtonItem, IStyledMenuItem<ButtonItemColorsModel>
    {
        public ButtonItemColorsModel Colors { get; set; }

        public IImage NavImageResource
        {
            get
            {
                return Get<IImage>();
            }
            set
            {
                Set(value);
            }
        }

        public IImage TitleImageResource
        {
            get
            {
                return Get<IImage>();
            }
            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// The sizes are nullable, so null means the caller set no size for the image.
        /// </summary>
        public float? TitleImageWidth
        {
            get
            {
                return Get<float?>();
            }
            set
            {
                Set(value);
            }
        }

        public float? TitleImageHeight
        {
            get
            {
                return Get<float?>();
            }
            set
            {
                Set(value);
            }
        }

        public float? NavImageWidth
        {
            get
            {
                return Get<float?>();
            }
            set
            {
                Set(value);
            }
        }

        public float? NavImageHeight
        {
            get
            {
                return Get<float?>();
            }
            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// This value is not stored; it is recalculated on every read. It becomes true as soon as
        /// TitleImageResource is set to a non-null image.
        /// </summary>
        public bool HasTitleImage
        {
            get
            {
                if (TitleImageResource != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Like HasTitleImage, but it checks NavImageResource.
        /// </summary>
        public bool HasNavImage
        {
            get
            {
                if (NavImageResource != null)
                {
                    return true;
                }
                return false;
            }
        }

        public StyledSimpleButtonMenuItem(ButtonItemColorsModel colors = null)
        {
            // A null argument falls back to the default button colors. Derived types that pass
            // null through base(colors) get the same default.
            Colors = colors ?? ButtonItemColorsModel.DEFAULT;
        }
    }
}
