/*
 * Pairs a button's normal colour set with a disabled one and publishes ready-made pairs as static
 * presets built from CommonColor entries. The constructor resolves the disabled set once, so
 * readers of ColorsDisabled never need their own fallback. The type's static initializers create
 * the presets in the order they appear, each through the same constructor. Four presets pass a
 * distinct disabled set and the rest pass only a default. Because it derives from
 * MenuItemColorsModel, a preset can be passed wherever that base type is expected.
 */
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    /// <summary>
    /// Holds a button's normal and disabled colour sets, plus shared presets.
    /// </summary>
    public class ButtonColorsModel : MenuItemColorsModel
    {
        /// <summary>
        /// colorsDefault is stored without a check, so passing null leaves both properties null,
        /// because the fallback reads the same argument.
        /// </summary>
        public ButtonColorsModel(ButtonColors colorsDefault, ButtonColors colorsDisabled = null)
        {
            ColorsDefault = colorsDefault;
            // Without disabled colours, a disabled button looks the same as an enabled one.
            // CANCEL, REGISTER, LOGIN, MY_APP, SECOND, THIRD and DESTRUCTIVE rely on this.
            ColorsDisabled = colorsDisabled ?? colorsDefault;
        }

        /// <summary>
        /// Both sets are get-only and assigned only in the constructor, so a model's pair stays
        /// fixed after creation; changing a preset means replacing the whole static field.
        /// </summary>
        public ButtonColors ColorsDefault { get; }
        public ButtonColors ColorsDisabled { get; }

        /// <summary>
        /// These presets are mutable public static fields that are shared across the app.
        /// Reassigning one changes every later reader.
        /// </summary>
        public static ButtonColorsModel DEFAULT = new ButtonColorsModel(new ButtonColors(
                CommonColor.ButtonDefaultBackground, CommonColor.ButtonDefaultContent,
                CommonColor.ButtonDefaultBorder),
            new ButtonColors(CommonColor.ButtonDefaultDisabledBackground, CommonColor.ButtonDefaultDisabledContent,
                CommonColor.ButtonDefaultDisabledBorder));

        /// <summary>
        /// This preset has one colour set, so the disabled state reuses the default colours.
        /// </summary>
        public static ButtonColorsModel CANCEL = new ButtonColorsModel(new ButtonColors(
            CommonColor.ButtonCancelBackground, CommonColor.ButtonCancelContent, CommonColor.ButtonCancelBorder));

        /// <summary>
        /// Buy actions get their own disabled colours, so a disabled buy button looks different
        /// from an enabled one.
        /// </summary>
        public static ButtonColorsModel BUY_ACTION = new ButtonColorsModel(new ButtonColors(
                CommonColor.ButtonBuyActionBackground, CommonColor.ButtonBuyActionContent,
                CommonColor.ButtonBuyActionBorder),
            new ButtonColors(CommonColor.ButtonBuyActionDisabledBackground, CommonColor.ButtonBuyActionDisabledContent,
                CommonColor.ButtonBuyActionDisabledBorder));

        /// <summary>
        /// Like BUY_ACTION, this preset takes its disabled set from the add-to-cart disabled
        /// colours.
        /// </summary>
        public static ButtonColorsModel ADD_TO_CART_ACTION = new ButtonColorsModel(new ButtonColors(
                CommonColor.ButtonAddToCartBackground, CommonColor.ButtonAddToCartContent,
                CommonColor.ButtonAddToCartBorder),
            new ButtonColors(CommonColor.ButtonAddToCartDisabledBackground,
                CommonColor.ButtonAddToCartDisabledContent, CommonColor.ButtonAddToCartDisabledBorder));

        /// <summary>
        /// The relational variant mirrors ADD_TO_CART_ACTION but draws every colour, enabled and
        /// disabled, from its own Relational entries, so the two can be themed apart.
        /// </summary>
        public static ButtonColorsModel ADD_TO_CART_ACTION_RELATIONAL = new ButtonColorsModel(new ButtonColors(
                CommonColor.ButtonAddToCartRelationalBackground, CommonColor.ButtonAddToCartRelationalContent,
                CommonColor.ButtonAddToCartRelationalBorder),
            new ButtonColors(CommonColor.ButtonAddToCartRelationalDisabledBackground,
                CommonColor.ButtonAddToCartRelationalDisabledContent,
                CommonColor.ButtonAddToCartRelationalDisabledBorder));

        public static ButtonColorsModel REGISTER = new ButtonColorsModel(new ButtonColors(
            CommonColor.ButtonRegisterBackground, CommonColor.ButtonRegisterContent, CommonColor.ButtonRegisterBorder));

        public static ButtonColorsModel LOGIN = new ButtonColorsModel(new ButtonColors(
            CommonColor.ButtonLoginBackground, CommonColor.ButtonLoginContent, CommonColor.ButtonLoginBorder));

        /// <summary>
        /// MY_APP_ACTION and MY_APP_ACCOUNT_ACTION read separate CommonColor entries, so the
        /// account button can be coloured apart from the general one even though neither has a
        /// disabled set.
        /// </summary>
        public static ButtonColorsModel MY_APP_ACTION = new ButtonColorsModel(new ButtonColors(
            CommonColor.ButtonMyAppActionBackground, CommonColor.ButtonMyAppActionContent,
            CommonColor.ButtonMyAppActionBorder));

        public static ButtonColorsModel MY_APP_ACCOUNT_ACTION = new ButtonColorsModel(new ButtonColors(
            CommonColor.ButtonMyAppAccountActionBackground, CommonColor.ButtonMyAppAccountActionContent,
            CommonColor.ButtonMyAppAccountActionBorder));

        /// <summary>
        /// The second and third action presets follow the same single-set pattern, each with its
        /// own CommonColor entries.
        /// </summary>
        public static ButtonColorsModel SECOND_ACTION = new ButtonColorsModel(new ButtonColors(
            CommonColor.ButtonSecondActionBackground, CommonColor.ButtonSecondActionContent,
            CommonColor.ButtonSecondActionBorder));

        public static ButtonColorsModel THIRD_ACTION = new ButtonColorsModel(new ButtonColors(
            CommonColor.ButtonThirdActionBackground, CommonColor.ButtonThirdActionContent,
            CommonColor.ButtonThirdActionBorder));

        /// <summary>
        /// Disabling a destructive button keeps its destructive colours, because no disabled set is
        /// given here.
        /// </summary>
        public static ButtonColorsModel DESTRUCTIVE = new ButtonColorsModel(new ButtonColors(
            CommonColor.ButtonDestructiveBackground, CommonColor.ButtonDestructiveContent,
            CommonColor.ButtonDestructiveBorder));
    }
}
