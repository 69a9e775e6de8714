/*
 * Declares an IUnknown-based COM interface for a native collection of parameter relationships:
 * callers add entries, remove or fetch them by a VARIANT key, read Count, clear the set, and save
 * or restore it through an IUnknown store. Member order fixes the vtable layout.
 */
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.Utils {
    [ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("74320fe4-6d85-4082-b204-a397dc635fc4")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IParameterRelationshipSet
    {
        /// <summary>
        /// Takes no arguments and returns the new entry as a COM interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IParameterRelationship AddParameterRelationship();
        
        /// <summary>
        /// The key is a VARIANT, so this one parameter carries whatever boxed value the caller
        /// passes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Remove([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object vnt0BasedIdxOrId);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();
        /// <summary>
        /// Count sits between Clear and get_Item in the vtable; moving it shifts every later slot.
        /// </summary>
        int Count {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Declared as a method rather than an indexer, so C# callers call get_Item by name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IParameterRelationship get_Item([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object vt_IdOr0BasedIdx);
        
        /// <summary>
        /// Save and Resume pass the store as a raw IUnknown pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save([MarshalAs(UnmanagedType.IUnknown), System.Runtime.InteropServices.In] object pUnk);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Resume([MarshalAs(UnmanagedType.IUnknown), System.Runtime.InteropServices.In] object pUnk);
    }
}
