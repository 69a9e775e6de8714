/*
 * Lets managed code use the COM attribute manager through IAttributeManagerItf, with each extern
 * member passed by the runtime straight to the COM object. Filter returns an
 * IAttributeCollectionItf, the collection type that can itself be indexed, counted and filtered
 * again.
 */
namespace Melmedex.DesignXplorer.ParameterManager
{
  using System;
  using System.Runtime.CompilerServices;
  using Melmedex.DesignXplorer;
  using Melmedex.Utilities;
  
  using Melmedex.DesignXplorer.ParameterManager;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// <para>
  /// AttributeManagerItf Interface//
  /// 
  /// </para>
  /// <para>
  /// This is the primary interface on the AttributeManager object.
  /// </para>
  /// </summary>
  [ComImport]
  [Guid("9ef84b00-cbe4-40f6-92d7-07db460ae58a")]
  [TypeLibType((short)2)]
  [ClassInterface(ClassInterfaceType.None)]
  public class _AttributeManagerItfClass : IAttributeManagerItf
  {
    /// <summary>
    /// DispId 0 makes this the default member, so late-bound callers reach it without naming it;
    /// the key is marshalled as a VARIANT.
    /// </summary>
    [DispId(0)]
    public virtual extern IAttributeItf this[[In, MarshalAs(UnmanagedType.Struct)] object vt_Idx0BasedOrID]
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [DispId(0)]
      get; 
    }

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(1)]
    public virtual extern IAttributeCollectionItf Filter([In] FilterFlags flags, [In, MarshalAs(UnmanagedType.BStr)] string bsSearchString, [In] bool vbInverse);

    [DispId(2)]
    public virtual extern int Count
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [DispId(2)]
      get; 
    }
  }
}
