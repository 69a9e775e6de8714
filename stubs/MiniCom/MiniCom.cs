// Stand-in of the host component system's registration-free COM helper (see README). The real one
// loads the native engine that serves a class identifier; no native engine is here, so every
// creation fails as COM does for a class that is not registered.
using System;
using System.Runtime.InteropServices;

namespace Melviren.ComponentSystem.Interop
{
    public static partial class MiniCom
    {
        /// <summary>REGDB_E_CLASSNOTREG: no server is known for the class identifier.</summary>
        public const int ClassNotRegistered = unchecked((int)0x80040154);

        /// <summary>Creates the native object of a coclass, identified by the type's Guid, and returns its IUnknown.</summary>
        public static IntPtr MelvirenCoCreateInstance(Type type, IntPtr outer)
        {
            throw new COMException("Class not registered: " + type.FullName + " {" + type.GUID + "}", ClassNotRegistered);
        }
    }
}
