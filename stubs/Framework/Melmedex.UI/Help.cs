// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Interfaces;

namespace Melmedex.UI
{
    /// <summary>The help providers of the GUI, by kind.</summary>
    public static partial class Help
    {
        private static readonly Dictionary<HelpProviderType, IHelpProvider> providers = new Dictionary<HelpProviderType, IHelpProvider>();

        public static void RegisterHelpProvider(IHelpProvider provider, HelpProviderType type) { providers[type] = provider; }

        public static IHelpProvider GetHelpProvider(HelpProviderType type)
        {
            IHelpProvider provider;
            return providers.TryGetValue(type, out provider) ? provider : null;
        }
    }
}
