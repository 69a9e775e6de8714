// Interop declarations of the native engine that the rest of this assembly names and no file held: interfaces declared from the members of the coclass that implements them (their interface identifiers are not in the code base), and coclasses under the class identifier of the wrapper that derives from them.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.ObjectManager
{
    [ComImport, Guid("9a26c715-f389-4c37-bafe-906d346bedb9"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _ObjectMgrClass : IObjectMgr
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetObject([In, MarshalAs(UnmanagedType.BStr)] string id);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Melviren.ComponentSystem.IListCpp GetObjectsByType([In, MarshalAs(UnmanagedType.BStr)] string type);
    }

    /// <summary>The engine's registry of its objects by id. Its interface identifier is not in the code base: members as 017 calls them.</summary>
    [Guid("3200e5be-52c9-4adb-8e61-fd01bb53eba2")]
    public interface IObjectMgr
    {
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetObject(string id);
        Melviren.ComponentSystem.IListCpp GetObjectsByType(string type);
    }

    /// <summary>An engine object saved under an id that stays the same across sessions (asked of an engine object's
    /// wrapper, as 017 does of a data table's). Members as 017 calls them.</summary>
    [ComImport, Guid("e1546b92-be3a-4002-8664-6736de602ace"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPersistentObject
    {
        string PersistentID { get; }
    }
}
