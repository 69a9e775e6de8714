/*
 * Wraps a native one-dimensional array of doubles as a creatable COM coclass, and every member
 * here is an extern call into that object. With ClassInterfaceType.None the runtime generates no
 * class interface, so callers reach these members through IDXMatrix1D.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;

namespace Melmedex.DesignXplorer.Utils
{
	[Guid("4d6aa155-b6b7-41ed-b49d-0717be2fccec")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class _DXMatrix1DClass : IDXMatrix1D
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Create([In] int lSize);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Destroy();
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ReDim([In] int lNewSize);
		public extern virtual int Dimensions
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// The dimension number and the indices of get_Value and put_Value are passed to the native
		/// object as given, with no shift applied on the managed side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual int get_UBound([In] int lDim1Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual double get_Value([In] int lIndex1Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void put_Value([In] int lIndex1Based, [In] double pVal);
		/// <summary>
		/// SaveData and ResumeData take their target as a raw IUnknown pointer, so the managed
		/// signature accepts any COM-visible object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void SaveData([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ResumeData([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk);
		/// <summary>
		/// Both accessors marshal the value as a VARIANT, so callers get and set a boxed object
		/// rather than a typed double array.
		/// </summary>
		public extern virtual object Array
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
		/// <summary>
		/// Under the default COM interop rule the bool is marshalled as a VARIANT_BOOL in both
		/// directions.
		/// </summary>
		public extern virtual bool IsPersistent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
	}
}
