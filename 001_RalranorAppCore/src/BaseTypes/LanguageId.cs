namespace Ralranor.Api.Core.BaseTypes
{
    public enum LanguageId
    {
        /// <summary>
        /// The value "all" is a wildcard and not a real language.
        /// </summary>
        all,

        en,

        de,

        pl
    }
}
