/*
 * Wraps a native two-dimensional matrix of doubles as a creatable COM coclass whose extern members
 * all forward to the native object. Values can be read and written through get_Value and put_Value
 * or through the indexer. Through IExportableObject the class also reports row names, column names
 * and the data as IListCpp lists, alongside a CanExport flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;

namespace Melmedex.DesignXplorer.Utils
{
	[Guid("b3541b18-1a08-4de8-a660-fe0234f8f7d0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	public class _DXMatrix2DClass : IDXMatrix2D, IExportableObject
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Create([In] int lRows, [In] int lCols);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Destroy();
		/// <summary>
		/// ReDim takes a single size, while Create takes both a row count and a column count.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ReDim([In] int lNewRowSize);
		public extern virtual int Dimensions
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual int get_UBound([In] int lDim1Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual double get_Value([In] int lRowIndex1Based, [In] int lColIndex1Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void put_Value([In] int lRowIndex1Based, [In] int lColIndex1Based, [In] double pVal);
		/// <summary>
		/// The indexer has its own extern accessor pair, separate from get_Value and put_Value, so
		/// each path reaches the native object through its own call.
		/// </summary>
		public extern virtual double this[int lRowIndex1Based, int lColIndex1Based] { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		/// <summary>
		/// UBound returns a DXBoundIndexer object with no marshalling override, unlike the plain
		/// int that get_UBound returns.
		/// </summary>
		public extern virtual DXBoundIndexer UBound { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void SaveData([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ResumeData([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk);
		public extern virtual object Array
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		/// <summary>
		/// The copy target is an IDXMatrix2D that the caller supplies, and it is marshalled as an
		/// interface pointer passed in only.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void CopyTo([In] [MarshalAs(UnmanagedType.Interface)] IDXMatrix2D pCopy);
		public extern virtual bool IsPersistent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
		/// <summary>
		/// RowNames, ColumnNames and DataArray each return a COM interface pointer, which reaches
		/// managed code wrapped as an IListCpp.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public extern virtual IListCpp RowNames();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public extern virtual IListCpp ColumnNames();
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual IListCpp DataArray();
		public extern virtual bool CanExport
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
