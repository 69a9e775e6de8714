/*
 * Describes a COM container that carries evaluation data in typed slots: 2D and 3D matrices,
 * design sets and lists, a parameter set and its values, a data table, a sample set, statistics
 * and settings. Three enum properties sit beside these slots. Every property has both a getter and
 * a setter. The same type is both the input and the result of
 * IDerivedParameterEvaluatorHelper.Evaluate. Declaration order is the vtable layout, so inserting
 * a member shifts every later slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.EvaluationManager
{
  /// <summary>Defines COM interface members for abstracting arbitrary data, to be
  /// used in an evaluation.</summary>
  [Guid("f3b6a4ca-4bc3-4eb0-9416-663ada09a853"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEvaluationObject
  {
    IDXMatrix2D MatrixObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    IDesignSets DesignSets { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    IListCpp DesignSetList { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    IDesignSet DesignSet { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    IParameterSetItf ParameterSet { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    IDXSettings ParameterValues { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    /// <summary>
    /// UpdateDesignSet and UpdateParameterValues are separate vtable methods alongside the
    /// DesignSet and ParameterValues setters. Any difference between calling them and plain
    /// assignment is decided by the native object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateDesignSet([In, MarshalAs(UnmanagedType.Interface)] IDesignSet pVal);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateParameterValues([In, MarshalAs(UnmanagedType.Interface)] IDXSettings pValues);

    /// <summary>
    /// The three enum properties cross as their underlying integer values, with no marshalling
    /// attribute.
    /// </summary>
    enumEvaluatorFlag EvaluationFlag { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

    enumEvaluatorAddlFlag EvaluationType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

    enumEvaluatorReturnType ReturnType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

    /// <summary>
    /// Crosses as a BSTR, and a null string passes as a null BSTR.
    /// </summary>
    string OutputParameterID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    IDXDataTable DataTable { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    ISampleSet SampleSet { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Clear();

    /// <summary>
    /// Matrix3DObject, Statistics, GetMatrixObject, UpdateDesignSetList and Settings follow Clear
    /// and so occupy later vtable slots. New members must go after Settings for the same reason.
    /// </summary>
    IDXMatrix3D Matrix3DObject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    IDXStatistics Statistics { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

    /// <summary>
    /// Despite the Get prefix, this method takes a matrix in and returns void. Any result can only
    /// reach the caller through the IDXMatrix2D object it passes in.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetMatrixObject([In, MarshalAs(UnmanagedType.Interface)] IDXMatrix2D pMatrixIn);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateDesignSetList([In, MarshalAs(UnmanagedType.Interface)] IListCpp pList);

    IDXSettings Settings { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
  }
}
