/*
 * Binds managed code to a COM object, reached through IUnknown, that evaluates sensitivity with
 * respect to a single parameter. Inputs can arrive only through property setters, because Compute
 * takes no arguments and returns nothing. Results leave only through the three IDXMatrix2D getters
 * and get_SensitivityNormalized. The order in which members are declared is the vtable layout, so
 * reordering or inserting members makes calls land on the wrong native method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.EvaluationManager
{
  /// <summary>Defines COM interface members for a single parameter sensitivity
  /// evaluator object.</summary>
  [Guid("9d227773-06a2-4cdc-b79e-ef1fefdc1722"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDXSingleParamSensitivityEvaluator
  {
    IParameterSetItf ParameterSet { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    IDXEvaluator Evaluator { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    bool EvaluateAllOutputs { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

    string OutputParameterName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Compute();

    /// <summary>
    /// Declared as a get_ method because C# cannot declare a named indexed property; lIndex crosses
    /// by value as a 32-bit int.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool get_SensitivityNormalized([In] int lIndex);

    IDXMatrix2D SensitivityValues { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    IDXMatrix2D NormalizedSensitivityValues { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    /// <summary>
    /// This property is write-only, so the IDXSettings handed in cannot be read back through this
    /// interface.
    /// </summary>
    IDXSettings CurrentParameterValues { [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    bool EvaluateSensitivityCurves { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

    int NumberOfPoints { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

    IDXMatrix2D SensitivityCurvesValues { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
  }
}
