/*
 * Two classes with no members beyond a parameterless constructor, so serialising either gives an
 * empty object.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    public class EmptyContent
    {
        public EmptyContent()
        {

        }
    }

    public class EmptyError
    {
        public EmptyError()
        {
        }
    }
}
