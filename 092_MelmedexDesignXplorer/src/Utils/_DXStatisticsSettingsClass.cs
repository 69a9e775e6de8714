/*
 * Exposes a COM settings object through IDXStatisticsSettings: new activates the coclass under the
 * attribute's GUID, and each extern InternalCall member is forwarded to it with no managed logic.
 * It takes and returns IDXMatrix1D values per integer index through get_/put_ pairs. It also
 * offers a settable sample count and a read-only column count, and can be persisted with Save and
 * Resume or copied into another instance with CopyTo.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
namespace Melmedex.DesignXplorer.Utils
{
	[Guid("d488be85-e426-4aee-b518-b79a4bd3f68d"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class _DXStatisticsSettingsClass : IDXStatisticsSettings
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Clear();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDXMatrix1D get_XPColumn([In] int Index);
		/// <summary>
		/// Setter half of an indexed property. The matrix is passed as an interface pointer, not
		/// copied into a managed array.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void put_XPColumn([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D ppMatrix);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDXMatrix1D get_XPId([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void put_XPId([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D ppMatrix);
		public virtual extern int NumSamples
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		/// <summary>
		/// Get-only, so the column count cannot be assigned from managed code.
		/// </summary>
		public virtual extern int NumColumns
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDXMatrix1D get_PXColumn([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void put_PXColumn([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D ppMatrix);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDXMatrix1D get_PXId([In] int Index);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void put_PXId([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D ppMatrix);
		/// <summary>
		/// The target is any IDXStatisticsSettings implementer passed as an interface pointer, not
		/// necessarily another instance of this class.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void CopyTo([In, MarshalAs(UnmanagedType.Interface)] IDXStatisticsSettings pOther);
	}
}
