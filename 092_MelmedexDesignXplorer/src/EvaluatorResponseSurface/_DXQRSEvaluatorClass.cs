/*
 * Declares a COM-backed evaluator class whose members match the other evaluator wrappers line for
 * line. Only the Guid differs, and it selects a different native implementation of IDXEvaluator.
 * Every use crosses into native code, with arguments marshaled as VARIANTs, interface pointers or
 * BSTRs.
 */
namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [Guid("CD24A8F2-6183-4317-B066-F4BD4D7A728C")]
    public class _DXQRSEvaluatorClass : EvaluationManager.IDXEvaluator
    {
        /// <summary>
        /// vtEvalData can carry any value convertible to a VARIANT, for example an int, a double, a
        /// string or an array of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern EvaluationManager.IEvaluationObject Evaluate([In] int lFlags, [In] int lAddlFlags, [MarshalAs(UnmanagedType.Struct), In] object vtEvalData, [In, MarshalAs(UnmanagedType.Interface)] EvaluationManager.IEvaluationObject pInVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Init([In] int flags, [In, MarshalAs(UnmanagedType.Struct)] object vtInitData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
        /// <summary>
        /// The attribute order differs from the sibling members but changes nothing, because C#
        /// attributes are unordered.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern EvaluationManager.IDXGOF get_GOF([In] int lFlags, [In] int lAddlFlags, [MarshalAs(UnmanagedType.Struct), In] object vtEvalData, [In, MarshalAs(UnmanagedType.Interface)] EvaluationManager.IEvaluationObject pInVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string Export([In] int lFormat, [In] int lFlags);

        public virtual extern EvaluationManager.IDXAdaptiveModeling AdaptiveModelingInterface
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        public virtual extern Utils.IDXSettings CurrentParameterValues
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Stop is declared void with no managed body, so the call is delivered straight to the
        /// native object. A failing HRESULT surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Stop();
    }
}
