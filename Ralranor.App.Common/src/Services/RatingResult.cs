/*
 * Three-valued result with explicit values YES 0, LATER 1 and NO 2.
 */
namespace Ralranor.App.Common.Services
{
    public enum RatingResult
    {
        YES = 0,
        LATER = 1,
        NO = 2
    }
}
