// Stand-in of the host framework (see README): feature flags read once, when first asked (018's sparklines).
using System;

namespace Melmedex.Utilities
{
    public partial class Features
    {
        public static Lazy<FeatureState> GetLazyFeatureState(string name)
        {
            return new Lazy<FeatureState>(() => Current.GetFeatureState(name));
        }
    }
}
