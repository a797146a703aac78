/*
 * Interface style choice, where None is the enum's default zero value.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Definitions
{
    public enum UserInterfaceStyle
    {
        None,
        Light,
        Dark
    }
}
