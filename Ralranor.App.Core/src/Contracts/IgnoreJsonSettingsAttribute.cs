/*
 * Empty marker attribute; its meaning lies wholly in code that looks for it.
 */
using System;

namespace Ralranor.App.Core.Contracts
{
    public class IgnoreJsonSettingsAttribute : Attribute
    {
    }
}
