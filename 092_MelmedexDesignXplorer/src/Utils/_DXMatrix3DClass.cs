/*
 * Wraps a native three-dimensional array of doubles as a creatable COM coclass whose extern
 * members all forward to the native object. Values are read and written with three indices, either
 * through get_Value and put_Value or through the Value indexer object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;

namespace Melmedex.DesignXplorer.Utils
{
	[Guid("b64c7a7e-6b94-4586-bd8a-17fee3d8f84a")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class _DXMatrix3DClass : IDXMatrix3D
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Create([In] int lNumDim1, [In] int lNumDim2, [In] int lNumDim3);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Destroy();
		/// <summary>
		/// ReDim accepts two sizes, while Create takes three.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ReDim([In] int lNewDim1Size, [In] int lNewDim2Size);
		public extern virtual int Dimensions
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual int get_UBound([In] int lDim1Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual double get_Value([In] int lDim1Index1Based, [In] int lDim2Index1Based, [In] int lDim3Index1Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void put_Value([In] int lDim1Index1Based, [In] int lDim2Index1Based, [In] int lDim3Index1Based, [In] double pVal);
		/// <summary>
		/// Value returns a DXIndexer&lt;double&gt; object rather than a single number, and it has
		/// no marshalling override.
		/// </summary>
		public extern virtual DXIndexer<double> Value { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		/// <summary>
		/// SaveData and ResumeData pass their target as a raw IUnknown pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void SaveData([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void ResumeData([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnk);
		/// <summary>
		/// The getter and setter both marshal the array as a VARIANT.
		/// </summary>
		public extern virtual object Array
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.Struct)]
			[param: In]
			set;
		}
		/// <summary>
		/// Under the default COM interop rule the bool is marshalled as a VARIANT_BOOL.
		/// </summary>
		public extern virtual bool IsPersistent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
	}
}
