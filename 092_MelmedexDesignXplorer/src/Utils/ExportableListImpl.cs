/*
 * Declares a COM interface and a COM class through which managed code reaches a native data table
 * and a timestamp source. Every member is extern with InternalCall, so the runtime's COM interop
 * forwards each call to the native object and marshals the arguments as the MarshalAs attributes
 * say. Strings travel as BSTR, object arguments as VARIANT and interface arguments as COM
 * pointers. Creating _DXDataTableClass with new goes through COM activation by its class GUID, and
 * calls then reach the interfaces it lists.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// timestamp provider helper
    /// </summary>    
    [ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("684d9e3f-8275-4ece-a3c9-760fed76d91e")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITimeStampProviderHelper
    {
        /// <summary>
        /// The interface is IUnknown-based, so its slots follow declaration order after the three
        /// IUnknown methods: Next takes the first custom slot and Top the second, and reordering or
        /// inserting members makes calls land on the wrong native method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        long Next();
 
        /// <summary>
        /// Top takes no arguments and returns a 64-bit long; its position after Next is part of the
        /// vtable layout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        long Top();
    }

    /// <summary>
    /// DXDataTable coclass
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("8C7CCF8F-C24E-4B69-8ACF-661E0D19F190")]
    public class _DXDataTableClass : IDXDataTable, IExportableObject {
        /// <summary>
        /// pData goes across as a raw IUnknown pointer, iFilter as a plain int and the parameter
        /// set as a COM interface pointer; all are In-only, so nothing is copied back to the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Init([MarshalAs(UnmanagedType.IUnknown), System.Runtime.InteropServices.In] object pData, [System.Runtime.InteropServices.In] int iFilter, [MarshalAs(UnmanagedType.Interface), System.Runtime.InteropServices.In] ParameterManager.IParameterSetItf pParameterSet);

        /// <summary>
        /// The row count has no setter here; each read goes to the native object.
        /// </summary>
        public virtual extern int DimRow { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern int DimCol { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// The row key is marshaled as a VARIANT, so the native side receives whatever the caller
        /// boxes, such as an int or a string, and the name returns as a BSTR converted to a managed
        /// string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string get_NameRow([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lRowIndex0BasedOrId);

        /// <summary>
        /// Sets the name of the row picked by the VARIANT key; the new name is sent as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_NameRow([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lRowIndex0BasedOrId, [MarshalAs(UnmanagedType.BStr), System.Runtime.InteropServices.In] string pVal);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string get_NameCol([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lColIndex0BasedOrId);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_NameCol([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lColIndex0BasedOrId, [MarshalAs(UnmanagedType.BStr), System.Runtime.InteropServices.In] string pVal);

        /// <summary>
        /// The cell comes back as a VARIANT converted to a managed object, so the caller must test
        /// or cast its type; an empty VARIANT arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object get_Value([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lRowIndex0BasedOrId, [MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lColIndex0BasedOrId);

        /// <summary>
        /// The new cell value is also sent as a VARIANT, so boxed value types and strings work,
        /// while other managed objects work only if interop can turn them into a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_Value([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lRowIndex0BasedOrId, [MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices. In] object lColIndex0BasedOrId, [MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object pVal);

        /// <summary>
        /// Two-key indexer whose getter and setter are separate native accessors, each taking both
        /// keys as objects.
        /// </summary>
        public virtual extern object this[object lRowIndex0BasedOrId, object lColIndex0BasedOrId] { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// DXValueIndexer has no MarshalAs attribute, so the default marshaling for its type
        /// applies.
        /// </summary>
        public virtual extern DXValueIndexer Value { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// The getter's return value and the setter's parameter each carry BStr, so the name uses
        /// BSTR in both directions.
        /// </summary>
        public virtual extern string Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// Get-only and returned as a raw IUnknown; casting it to a COM interface runs
        /// QueryInterface and throws InvalidCastException if the object lacks that interface.
        /// </summary>
        public virtual extern object InitialObject {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The bool has no MarshalAs, so COM interop sends it as a VARIANT_BOOL by default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddRow([System.Runtime.InteropServices.In] bool bPullOutputsFromCache);

        /// <summary>
        /// Takes a plain int rather than a VARIANT key, so a row id string can't be passed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveRow([System.Runtime.InteropServices.In] int lRowIndex);

        public virtual extern bool IsReadOnly {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();

        /// <summary>
        /// The target is passed as an IDXDataTable interface pointer; a managed object given here
        /// is wrapped for COM.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyTo([MarshalAs(UnmanagedType.Interface), System.Runtime.InteropServices.In] IDXDataTable pOther);

        /// <summary>
        /// Takes an int position and returns a BSTR; unlike get_NameRow it accepts no VARIANT key.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string get_RowId([System.Runtime.InteropServices.In] int lRowIndex0Based);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string get_ColumnId([System.Runtime.InteropServices.In] int lColIndex0Based);

        /// <summary>
        /// Save and Resume hand over the store as a raw IUnknown, leaving the native side to query
        /// it for the interface it needs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Save([MarshalAs(UnmanagedType.IUnknown), System.Runtime.InteropServices.In] object pUnk);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Resume([MarshalAs(UnmanagedType.IUnknown), System.Runtime.InteropServices.In] object pUnk);

        /// <summary>
        /// RowNames, ColumnNames and DataArray each return an IListCpp interface pointer wrapped
        /// for managed use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Melviren.ComponentSystem.IListCpp RowNames();

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Melviren.ComponentSystem.IListCpp ColumnNames();

        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern Melviren.ComponentSystem.IListCpp DataArray();

        public virtual extern bool CanExport {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
