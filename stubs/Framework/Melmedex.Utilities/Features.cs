// Stand-in of the host framework (see README): feature flags, written from its callers. A feature is on when
// it is named in the MELMEDEX_FEATURES environment variable (comma separated).
using System;
using System.Linq;

namespace Melmedex.Utilities
{
    public partial class Features
    {
        public static Features Current { get; } = new Features();

        public FeatureState GetFeatureState(string name)
        {
            string list = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES") ?? string.Empty;
            return new FeatureState(list.Split(',').Select(s => s.Trim()).Contains(name) || IsEnabledByDefault(name), FeatureLevel.Release);
        }
    }

    public partial class FeatureState
    {
        public FeatureState(bool isEnabled, FeatureLevel level)
        {
            IsEnabled = isEnabled;
            Level = level;
        }

        public bool IsEnabled { get; }
        public FeatureLevel Level { get; }
    }
}
