/*
 * Binds to a COM helper for parameter relationships. Initialize takes a model id string, a
 * parameter set and a relationship set. Evaluate receives a list of points and returns void, so
 * any results can only land in that IListCpp or inside the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.EvaluationManager
{
  /// <summary>Defines COM interface members for a parameter relationship evaluation 
  /// helper object.</summary>
  [Guid("0b253c5f-1404-4582-859f-04c507ab2606"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IParameterRelationshipEvaluatorHelper
  {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Initialize([In, MarshalAs(UnmanagedType.BStr)] string bsModelId, [In, MarshalAs(UnmanagedType.Interface)] IParameterSetItf pParameterSet, [In, MarshalAs(UnmanagedType.Interface)] IParameterRelationshipSet pParameterRelationshipSet);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Evaluate([In, MarshalAs(UnmanagedType.Interface)] IListCpp pPoints);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Clear();
  }
}
