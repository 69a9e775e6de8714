/*
 * Lets managed code use a COM attribute collection through IAttributeCollectionItf. Every member
 * is extern, so the runtime passes each call straight to the underlying COM object and marshals
 * the arguments as the attributes declare. Because the class is ComImport, its Guid also serves as
 * the class identifier when an instance is created with new.
 */
namespace Melmedex.DesignXplorer.ParameterManager
{
  using System;
  using System.Runtime.CompilerServices;
  using Melmedex.Utilities;
  using Melmedex.DesignXplorer;
  
  using Melmedex.DesignXplorer.ParameterManager;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// <para>
  /// AttributeCollectionItf Interface//
  /// 
  /// </para>
  /// <para>
  /// This is the interface on the collection of attributes associated with an attribute.
  /// </para>
  /// </summary>
  [ComImport]
  [TypeLibType((short)2)]
  [Guid("d1afe79b-d0d3-428d-9614-28d008f40a68")]
  [ClassInterface(ClassInterfaceType.None)]
  public class _AttributeCollectionItfClass : IAttributeCollectionItf
  {
    /// <summary>
    /// The key is marshalled as a VARIANT, so the COM object decides which index or identifier
    /// kinds it accepts and what happens when nothing matches.
    /// </summary>
    [DispId(0)]
    public virtual extern IAttributeItf this[[In, MarshalAs(UnmanagedType.Struct)] object vt_Idx0BasedOrID]
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [DispId(0)]
      get; 
    }

    [DispId(1)]
    public virtual extern int Count
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [DispId(1)]
      get; 
    }

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(2)]
    public virtual extern IAttributeItf AddAttribute();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(3)]
    public virtual extern void Clear();

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(4)]
    public virtual extern void Remove([In, MarshalAs(UnmanagedType.Struct)] object vt_Idx0BasedOrID);

    /// <summary>
    /// The search string is sent as a BSTR and the bool, under default COM interop marshalling, as
    /// a VARIANT_BOOL. The result is another IAttributeCollectionItf, so Filter can be called again
    /// on it to narrow the result further.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(5)]
    public virtual extern IAttributeCollectionItf Filter([In] FilterFlags flags, [In, MarshalAs(UnmanagedType.BStr)] string bsSearchString, [In] bool vbInverse);
  }
}
