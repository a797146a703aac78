/*
 * Selects either no animation or a scale-down animation.
 */
namespace Ralranor.App.Core.Droid.Utilities;

public enum AnimationType
{
    None = 0,
    ScaleDown = 1
}
