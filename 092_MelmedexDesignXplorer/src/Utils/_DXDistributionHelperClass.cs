/*
 * Declares a COM coclass that the runtime creates from the CLSID in its Guid attribute. Each
 * extern method is forwarded to that native object, so none of the statistics are computed in
 * managed code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;

namespace Melmedex.DesignXplorer.Utils
{
	[Guid("f8cdd1d7-fa28-4c7d-b6be-7c66ddab1b8e")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class _DXDistributionHelperClass : IDXDistributionHelper
	{
		/// <summary>
		/// The settings object is marshalled as a COM interface pointer and passed in only, so
		/// nothing is written back to the caller's reference.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual void Init([In] [MarshalAs(UnmanagedType.Interface)] IDXSettings pSettings);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual double EvalMean();
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual double EvalStdDev();
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual double EvalSkewness();
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual double EvalKurtosis();
		/// <summary>
		/// The quantile goes in and the result comes back as plain doubles passed by value, with no
		/// managed conversion on either side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual double EvalPdf([In] double dblQuantile);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual double EvalCdf([In] double dblQuantile);
	}
}
