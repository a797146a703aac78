/*
 * Two-valued result type whose explicit values are YES 0 and NO 1.
 */
namespace Ralranor.App.Common.Services
{
    public enum SatisfactionResult
    {
        YES = 0,
        NO = 1
    }
}
