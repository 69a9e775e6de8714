/*
 * Wraps the COM distribution manager. Distributions are created with AddDistribution, fetched with
 * get_Item, removed by BSTR identifier with RemoveDistribution, and counted or cleared as a whole,
 * and the runtime forwards every call to the COM object.
 */
namespace Melmedex.DesignXplorer.ParameterManager
{
  using System;
  using System.Runtime.CompilerServices;
  using Melmedex.DesignXplorer;
  using Melmedex.Utilities;
  
  using Melmedex.DesignXplorer.ParameterManager;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [Guid("60f67f93-536d-4bbf-964b-05bcfc9d7b9d")]
  [TypeLibType((short)2)]
  [ClassInterface(ClassInterfaceType.None)]
  public class _DistributionManagerItfClass : IDistributionManagerItf
  {
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    public virtual extern IDistributionItf AddDistribution();

    /// <summary>
    /// Removal takes only a string identifier, while get_Item takes a VARIANT key.
    /// </summary>
    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    public virtual extern void RemoveDistribution([In, MarshalAs(UnmanagedType.BStr)] string bsId);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(3)]
    public virtual extern void Clear();

    [DispId(4)]
    public virtual extern int Count
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [DispId(4)]
      get; 
    }

    /// <summary>
    /// This is declared as a method rather than an indexer, so callers write get_Item(key)
    /// explicitly; the key is marshalled as a VARIANT.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(5)]
    public virtual extern IDistributionItf get_Item([In, MarshalAs(UnmanagedType.Struct)] object vt_IdOr0BasedIdx);
  }
}
