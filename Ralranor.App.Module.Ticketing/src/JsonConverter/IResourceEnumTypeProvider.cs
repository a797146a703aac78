/*
 * Supplies two sets of enum types, one for string resources and one for image resources.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.JsonConverter
{
    public interface IResourceEnumTypeProvider
    {
        IEnumerable<Type> GetStringEnumTypes();
        IEnumerable<Type> GetImageEnumTypes();
    }
}
