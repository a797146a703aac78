/*
 * Maps a string to an enum member, matching the member's Description attribute or, for members
 * without one, its field name. An ArgumentException is thrown when nothing matches.
 */
using System;

namespace Ralranor.App.Common.Utilities
{
    public static class EnumHelper
    {
        public static T GetValueFromDescription<T>(this string description) where T : Enum
        {
            var type = typeof(T);
            foreach (var fld in type.GetFields())
            {
                // A member with a Description is matched only by that text, never by its name.
                // Example: Foo with Description "Bar" matches "Bar" but not "Foo". Comparisons are
                // ordinal and case-sensitive.
                if (Attribute.GetCustomAttribute(fld, typeof(System.ComponentModel.DescriptionAttribute)) is System.ComponentModel.DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)fld.GetValue(null);
                }
                else
                {
                    if (fld.Name == description)
                        return (T)fld.GetValue(null);
                }
            }

            throw new System.ArgumentException("Not found.", nameof(description));
        }
    }
}
