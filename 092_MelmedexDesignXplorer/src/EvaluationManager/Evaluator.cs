/*
 * Declares two COM interfaces implemented in unmanaged code, so each call is forwarded through a
 * COM vtable instead of running managed code. IDXEvaluator takes flags and VARIANT data, returns
 * evaluation objects, exports a string and exposes further COM interfaces; IDXMPPSearching only
 * carries a matrix of points.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.EvaluationManager
{
    /// <summary>
    /// Derives only from IUnknown, so members take vtable slots in declaration order after the
    /// three IUnknown slots; reordering or inserting members shifts every later slot.
    /// </summary>
    [ComImport]
    [GuidAttribute("34464c9b-c36f-49b3-b656-5822c7c52631")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXEvaluator
    {
        /// <summary>
        /// The object argument is marshalled as a VARIANT and the result as a COM interface
        /// pointer.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IEvaluationObject Evaluate([InAttribute] int lFlags, [InAttribute] int lAddlFlags, [InAttribute, MarshalAsAttribute(UnmanagedType.Struct)] object vtEvalData, [InAttribute, MarshalAsAttribute(UnmanagedType.Interface)] Melmedex.DesignXplorer.EvaluationManager.IEvaluationObject pInVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Init([InAttribute] int flags, [InAttribute, MarshalAsAttribute(UnmanagedType.Struct)] object vtInitData);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Clear();

        [return: MarshalAsAttribute(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IDXGOF get_GOF([InAttribute] int lFlags, [InAttribute] int lAddlFlags, [InAttribute, MarshalAsAttribute(UnmanagedType.Struct)] object vtEvalData, [InAttribute, MarshalAsAttribute(UnmanagedType.Interface)] Melmedex.DesignXplorer.EvaluationManager.IEvaluationObject pInVal);

        /// <summary>
        /// The returned BSTR is converted to a managed string by the marshaller.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        string Export([InAttribute] int lFormat, [InAttribute] int lFlags);

        IDXAdaptiveModeling AdaptiveModelingInterface { [return: MarshalAsAttribute(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Only a setter is declared, so the value cannot be read back through this interface.
        /// </summary>
        IDXSettings CurrentParameterValues
        {
            [param: InAttribute, MarshalAsAttribute(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Stop();
    }

    /// <summary>
    /// Also IUnknown-based, so the same slot-order rule applies.
    /// </summary>
    [ComImport]
    [GuidAttribute("b77c91d1-54ec-4a34-abc7-78e39156ed3a")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXMPPSearching
    {
        /// <summary>
        /// The getter and setter each take their own vtable slot, in the order written.
        /// </summary>
        IDXMatrix2D Points { [return: MarshalAsAttribute(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [param: InAttribute, MarshalAsAttribute(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
    }
}
