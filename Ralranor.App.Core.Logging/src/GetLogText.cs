namespace Ralranor.App.Core.Logging
{
    /// <summary>
    /// A delegate to build logging text based on the logging level. Use this if you don't
    /// have an immediate need for the string and want to defer the work until later.
    /// </summary>
    public delegate string GetLogText();
}
