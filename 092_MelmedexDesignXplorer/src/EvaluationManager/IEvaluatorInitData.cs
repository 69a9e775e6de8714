/*
 * Binds to a COM collection of initialisation entries. Each entry is keyed by an int ID, tagged
 * with an enumDataType and holds a VARIANT payload.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.EvaluationManager
{
  /// <summary>
  /// Defines COM interface members to manage evaluation initialisation data.
  /// </summary>
  [Guid("616addcf-a188-4c1f-9b2a-8ee4b7afedf6"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEvaluatorInitData
  {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Add([In] int ID, [In] enumDataType eType, [In, MarshalAs(UnmanagedType.Struct)] object vtData);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Remove([In] int ID);

    /// <summary>
    /// DispId(0) makes this indexer the default member. Its parameter is named index, while Remove
    /// and get_ItemType take an ID. Use get_ItemId to turn an index into the ID that those methods
    /// expect.
    /// </summary>
    [DispId(0)]
    object this[[In] int index] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.Struct)] get; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Clear();

    int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    int get_ItemId([In] int index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    enumDataType get_ItemType([In] int ID);
  }
}
