/*
 * Text lookup keyed by enum members, exposing the enum type used, the current language and the
 * available languages.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Core.Contracts
{
    public interface ITextProvider
    {
        List<string> AvailableLanguages { get; }

        string CurrentLanguage { get; set; }

        Type TextEnumType { get; }

        string Get(System.Enum text);
    }
}
