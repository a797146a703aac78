/*
 * Three-member enum; without explicit values the members number zero to two.
 */
namespace Ralranor.App.Norravia.Utilities
{
    public enum StationIdentifier
    {
        A,
        B,
        C
    }
}
