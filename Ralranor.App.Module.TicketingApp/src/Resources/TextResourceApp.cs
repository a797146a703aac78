using System;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.TicketingApp.Resources
{
    /// <summary>
    /// Resource key given either as a string or an enum. The string wins when both constructors'
    /// logic applies.
    /// </summary>
    public class TextResourceApp: ITextResource
    {
        private readonly string _key;
        private readonly Enum _keyEnum;
        public TextResourceApp(string key, string tariffId = null)
        {
            _key = key;
            TariffId = tariffId;
        }

        public TextResourceApp(Enum keyEnum, string tariffId = null)
        {
            _key = null;
            _keyEnum = keyEnum;
            TariffId = tariffId;
        }

        /// <summary>
        /// Key throws if created with a null string and no enum, because _keyEnum is then null.
        /// </summary>
        public string Key => _key ?? _keyEnum.ToString();
        public string TariffId { get; }

        /// <summary>
        /// The key, as an enum member's name gives it: callers build numbered keys from it (the
        /// FAQ entries) and look texts up by it.
        /// </summary>
        public override string ToString() => Key;
    }
}
