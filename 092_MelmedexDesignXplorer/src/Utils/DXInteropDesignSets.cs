using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// DesignXplorer DesignSets
    /// </summary>
    [ComImport]
    [Guid("16c844dc-d446-4017-9faa-cf643bd66dd0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDesignSets
    {
        /// <summary>
        /// Count
        /// </summary>
        int Count{ [MethodImpl(MethodImplOptions.InternalCall)]get; }
        
        /// <summary>
        /// Item by index.
        /// </summary>
        /// <param name="i_vntIndex">The index.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDesignSet Item([In, MarshalAs(UnmanagedType.Struct)] object i_vntIndex);
        
        /// <summary>
        /// Add a new design set
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDesignSet Add();
        
        /// <summary>
        /// Clear the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        
        /// <summary>
        /// Resume from project tree node.
        /// </summary>
        /// <param name="pUnkNode">The project tree node.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode);

        /// <summary>
        /// Remove the design set at specified index.
        /// </summary>
        /// <param name="i_vntIndex">The index.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDesignSet Remove([In, MarshalAs(UnmanagedType.Struct)] object i_vntIndex);
        
        /// <summary>
        /// Name.
        /// </summary>
        string Name
        {
            // The getter returns the name as a BSTR, so the marshaller frees the native string
            // after copying it into a managed string; a null BSTR arrives as null.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The setter passes the value in as a BSTR owned by the marshaller for the duration of
            // the call only; the native side must copy it if it keeps the name.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Save to the project tree.
        /// </summary>
        /// <param name="pUnkNode">The project tree node.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode);
        
        /// <summary>
        /// Export.
        /// </summary>
        /// <param name="pUnkNode">The managed project node.</param>
        /// <param name="pMapParameters">The map parameters.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Export([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode, [In, MarshalAs(UnmanagedType.Interface)] IDXSettings pMapParameters);

        /// <summary>
        /// Insert another design set into this.
        /// </summary>
        /// <param name="pDesignSet">The design set.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Insert([In, MarshalAs(UnmanagedType.Interface)] IDesignSet pDesignSet);
    }

    /// <summary>
    /// DesignXplorer DesignSetsCollection
    /// </summary>
    [ComImport]
    [Guid("a6225071-c262-4397-9c53-0477b091f03f")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDesignSetsCollection
    {
        /// <summary>
        /// Count
        /// </summary>
        int Count{ [MethodImpl(MethodImplOptions.InternalCall)]get; }
        
        /// <summary>
        /// Item by index.
        /// </summary>
        /// <param name="i_vntIndex">The index.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDesignSets Item([In, MarshalAs(UnmanagedType.Struct)] object i_vntIndex);
        
        /// <summary>
        /// Add new design sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDesignSets Add();
        
        /// <summary>
        /// Clear the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        
        /// <summary>
        /// Resume from project tree node.
        /// </summary>
        /// <param name="pUnkNode">The project tree node.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode);

        /// <summary>
        /// Remove the design sets at specified index.
        /// </summary>
        /// <param name="i_vntIndex">The index.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDesignSets Remove([In, MarshalAs(UnmanagedType.Struct)] object i_vntIndex);
        
        /// <summary>
        /// Name.
        /// </summary>
        string Name
        {
            // Same BSTR rule as the design set name: the returned string is copied into managed
            // memory and the native buffer is released by the marshaller.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The value goes in only, as a BSTR freed after the call, so the native collection
            // must copy the name to keep it. Members of this interface stay in vtable order
            // because the interface derives from IUnknown only; moving or inserting a member above
            // this one shifts every later slot and calls the wrong native method.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Save to the project tree.
        /// </summary>
        /// <param name="pUnkNode">The project tree node.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode);
        
        /// <summary>
        /// Export.
        /// </summary>
        /// <param name="pUnkNode">The managed project node.</param>
        /// <param name="pMapParameters">The map parameters.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Export([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode, [In, MarshalAs(UnmanagedType.Interface)] IDXSettings pMapParameters);

        /// <summary>
        /// Insert another design set collection into this.
        /// </summary>
        /// <param name="pIDesignSets">The IDesignSets.</param>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddDesignSets([In, MarshalAs(UnmanagedType.Interface)] IDesignSets pIDesignSets);
    }
}
