/*
 * Returns a path string for a web API name, independent of that name.
 */
namespace Ralranor.App.Common.CompileTimeSettings
{
    public static class CompileTimeSettings
    {
        public static string DevLocalMachineServerPath(string webapiName)
        {
            return $"";
        }
    }
}
