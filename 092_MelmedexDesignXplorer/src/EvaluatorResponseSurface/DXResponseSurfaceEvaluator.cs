/*
 * Declares two COM-backed evaluator classes and one goodness-of-fit class, which the runtime binds
 * to native objects by GUID. Both evaluator classes expose the same IDXEvaluator members with
 * identical marshalling, so callers can hold either one behind that interface. None of the members
 * has a managed body. Each call is forwarded to the native object. The goodness-of-fit class
 * exposes only a read-only text value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.Utils;
namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    /// <summary>
    /// Constructing this class makes the runtime create the native object registered under this
    /// GUID. If no object is registered under it, construction throws a COMException.
    /// </summary>
    [ComImport]
	[Guid("d0c77824-c3c8-4150-9a0b-0a4c1f011612")]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(2)]
	public class _DXGRSEvaluatorClass : IDXEvaluator
    {
        /// <summary>
        /// The two flag integers and the VARIANT payload pass unchanged to the native evaluator,
        /// which returns its result as an interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern IEvaluationObject Evaluate([In] int lFlags, [In] int lAddlFlags, [In] [MarshalAs(UnmanagedType.Struct)] object vtEvalData, [In] [MarshalAs(UnmanagedType.Interface)] IEvaluationObject pInVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Init([In] int flags, [In] [MarshalAs(UnmanagedType.Struct)] object vtInitData);

        [MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Clear();

        /// <summary>
        /// Takes the same argument list as Evaluate but returns a goodness-of-fit interface instead
        /// of an evaluation result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDXGOF get_GOF([In] int lFlags, [In] int lAddlFlags, [In] [MarshalAs(UnmanagedType.Struct)] object vtEvalData, [In] [MarshalAs(UnmanagedType.Interface)] IEvaluationObject pInVal);

        /// <summary>
        /// Write-only: settings can be handed to the native side but cannot be read back through
        /// this class.
        /// </summary>
        public virtual extern IDXSettings CurrentParameterValues
        {
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

        [MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Stop();

        /// <summary>
        /// Read-only: the interface pointer the native object returns is exposed as
        /// IDXAdaptiveModeling.
        /// </summary>
        public virtual extern IDXAdaptiveModeling AdaptiveModelingInterface
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

        /// <summary>
        /// The native side returns a BSTR, which is marshalled into a managed string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern string Export([In] int lFormat, [In] int lFlags);
	}
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so callers reach the Text
    /// getter through IDXGOF.
    /// </summary>
    [ComImport]
	[Guid("9e28f449-fbdb-4c36-854e-7ef4269defe0")]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(2)]
	public class _DXGOF_QRSClass : IDXGOF
    {
        public virtual extern string Text
        {
            [return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
    }
    /// <summary>
    /// Has the same member set and marshalling as _DXGRSEvaluatorClass above but is bound to a
    /// different GUID, so the two are interchangeable behind IDXEvaluator.
    /// </summary>
    [ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(2)]
	[Guid("0f396f13-c334-46b6-b4a7-9a54ff09c5b9")]
	public class _DXKrigingEvaluatorClass : IDXEvaluator
    {
        [return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern IEvaluationObject Evaluate([In] int lFlags, [In] int lAddlFlags, [In] [MarshalAs(UnmanagedType.Struct)] object vtEvalData, [In] [MarshalAs(UnmanagedType.Interface)] IEvaluationObject pInVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Init([In] int flags, [In] [MarshalAs(UnmanagedType.Struct)] object vtInitData);

        [MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Clear();

        [MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDXGOF get_GOF([In] int lFlags, [In] int lAddlFlags, [In] [MarshalAs(UnmanagedType.Struct)] object vtEvalData, [In] [MarshalAs(UnmanagedType.Interface)] IEvaluationObject pInVal);

        public virtual extern IDXSettings CurrentParameterValues
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

        [MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Stop();

        public virtual extern IDXAdaptiveModeling AdaptiveModelingInterface
        {
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern string Export([In] int lFormat, [In] int lFlags);
	}
}
