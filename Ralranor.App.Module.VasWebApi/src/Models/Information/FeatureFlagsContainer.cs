/*
 * Wraps a sequence of feature flag names given as strings.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Information
{
    public class FeatureFlagsContainer
    {
        public IEnumerable<string> FeatureFlags { get; set; }
    }
}
