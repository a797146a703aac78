/*
 * Enumerates text alignments: left, center and right.
 */
namespace Ralranor.App.Core.Menus
{
    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }
}
