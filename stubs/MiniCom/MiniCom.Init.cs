// Stand-in of the host component system's registration-free COM helper (see README): its start-up calls.
// No native engine is here, so initializing records only the configuration asked for.
using System;

namespace Melviren.ComponentSystem.Interop
{
    public static partial class MiniCom
    {
        /// <summary>Which registry modules the component system loads its class servers from.</summary>
        public enum MELVIRENRegistryLoadConfig
        {
            ANSREGLOAD_ALL,
            enumRegistryModuleConfigWorkbench
        }

        /// <summary>The configuration set last; the engines it names would be loaded at initialization.</summary>
        public static MELVIRENRegistryLoadConfig RegistryLoadConfiguration { get; private set; }

        public static bool Initialized { get; private set; }

        public static void MelvirenSetRegistryLoadConfiguration(MELVIRENRegistryLoadConfig config)
        {
            RegistryLoadConfiguration = config;
        }

        public static void MelvirenCoInitialize()
        {
            MelvirenCoInitialize(IntPtr.Zero);
        }

        public static void MelvirenCoInitialize(IntPtr reserved)
        {
            Initialized = true;
        }
    }
}
