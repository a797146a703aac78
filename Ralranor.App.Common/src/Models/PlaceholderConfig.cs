/*
 * Holds placeholder spacing, general and for product groups; each instance copies the static
 * defaults of 40 and 20 when created, so later changes to those statics affect only instances made
 * afterwards.
 */
namespace Ralranor.App.Common.Models
{
    public class PlaceholderConfig
    {
        public static float SPACING_DEFAULT = 40;
        public static float SPACING_DEFAULT_PRODUCT_GROUPS = 20;

        public float Spacing { get; set; } = SPACING_DEFAULT;
        public float SpacingProductGroups { get; set; } = SPACING_DEFAULT_PRODUCT_GROUPS;
    }
}
