/*
 * A string key/value pair; DoCopy sets both, and the internal constructor leaves them null.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public class CiboCommonOption
    {
        public string Key { get; set; }

        public string Value { get; set; }

        internal CiboCommonOption() { }

        public static CiboCommonOption DoCopy(string key, string value)
        {
            return new CiboCommonOption()
            {
                Key = key,
                Value = value
            };
        }
    }
}
