using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// Object that can be exported.
    /// </summary>
    [ComImport]
    [Guid("298d346f-c7f4-4caf-afdc-6451fda16c9f")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExportableObject 
    {
        /// <summary>
        /// RowNames
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Melviren.ComponentSystem.IListCpp RowNames();
        
        /// <summary>
        /// ColumnNames
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Melviren.ComponentSystem.IListCpp ColumnNames();
        
        /// <summary>
        /// DataArray
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Melviren.ComponentSystem.IListCpp DataArray();
        
        /// <summary>
        /// CanExport
        /// </summary>
        bool CanExport { [MethodImpl(MethodImplOptions.InternalCall)]get;}
    }
}
