/*
 * Binds to a COM derived-parameter evaluation object. Its ParameterSet, Evaluator and Samples
 * inputs are write-only setters, so callers cannot read back what was passed in. Evaluate takes an
 * IEvaluationObject and returns one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.EvaluationManager
{
  /// <summary>
  /// Defines COM interface members for a derived parameter evaluation object.
  /// </summary>
  [Guid("b2c1f08d-eee6-458f-9f24-0f2f238a21e6"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDerivedParameterEvaluatorHelper
  {
    IParameterSetItf ParameterSet { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    IDXEvaluator Evaluator { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    IDXMatrix2D Samples { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    /// <summary>
    /// vtEvalData crosses as a VARIANT, so it accepts any object that interop can convert. lFlags
    /// and lAddlFlags are plain ints rather than the enum types that IEvaluationObject uses.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IEvaluationObject Evaluate([In] int lFlags, [In] int lAddlFlags, [In, MarshalAs(UnmanagedType.Struct)] object vtEvalData, [In, MarshalAs(UnmanagedType.Interface)] IEvaluationObject pDataIn);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Clear();
  }
}
