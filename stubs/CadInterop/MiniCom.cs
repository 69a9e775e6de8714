// Stand-in of the CAD-integration COM interop assemblies (outside code, see README), written from their callers.
using System;

namespace Melviren.ComponentSystem.Interop
{
    /// <summary>The component system's COM helper. This machine has no COM runtime: initializing does nothing
    /// and no COM class can be created.</summary>
    public static class MiniCom
    {
        public static int MelvirenCoInitialize(IntPtr reserved)
        {
            return 0;
        }

        public static IntPtr MelvirenCoCreateInstance(Type comClass, IntPtr outer)
        {
            throw new NotSupportedException("No COM server is registered for " + comClass.FullName + ".");
        }
    }
}
