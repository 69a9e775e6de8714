// Stand-in of the host component system's registration-free COM helper (see README). The real one
// loads the native engine that serves a class identifier; the native engines are not here: a class is
// served by the managed stand-in of its engine where one is built beside this library (Servers), and
// creation fails as COM does for a class that is not registered otherwise.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Melviren.ComponentSystem.Interop
{
    public static partial class MiniCom
    {
        /// <summary>REGDB_E_CLASSNOTREG: no server is known for the class identifier.</summary>
        public const int ClassNotRegistered = unchecked((int)0x80040154);

        /// <summary>The engines' stand-ins (assembly names) whose classes serve class identifiers by their Guid.</summary>
        private static readonly string[] Servers = { "DesignXplorerEngine" };

        /// <summary>Creates the native object of a coclass, identified by the type's Guid, and returns its IUnknown.</summary>
        public static IntPtr MelvirenCoCreateInstance(Type type, IntPtr outer)
        {
            Type server = FindServer(type.GUID);
            if (server == null)
                throw new COMException("Class not registered: " + type.FullName + " {" + type.GUID + "}", ClassNotRegistered);
            object engineObject = Activator.CreateInstance(server);
            IntPtr unknown = Marshal.GetIUnknownForObject(engineObject);
            // Mono frees a managed object's COM wrapper when it finalizes the object, in any order with the runtime
            // wrappers over it, and then crashes releasing it (at the unloading of an application domain, as the
            // tests' runner does). A native engine's object lives while it is referenced: this one is kept, once more
            // referenced, until the program ends.
            GC.SuppressFinalize(engineObject);
            Marshal.AddRef(unknown);
            return unknown;
        }

        private static Type FindServer(Guid clsid)
        {
            string dir = Path.GetDirectoryName(typeof(MiniCom).Assembly.Location);
            foreach (string name in Servers)
            {
                string file = Path.Combine(dir, name + ".dll");
                if (!File.Exists(file)) continue;
                Type found = Assembly.LoadFrom(file).GetTypes().FirstOrDefault(t => t.IsClass && !t.IsImport && t.GUID == clsid && t.IsDefined(typeof(GuidAttribute), false));
                if (found != null) return found;
            }
            return null;
        }
    }
}
