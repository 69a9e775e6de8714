/*
 * Wraps the COM parameter manager, from which parameter sets, parameter templates and the full
 * parameter set are reached, and the runtime forwards each extern member to the COM object. Save
 * and Resume take a file path as a BSTR, while ActiveFileName and DBIsDirty report file state held
 * on the COM side. The DispIds are not consecutive (1 to 4, 7 to 10, 14, 15 and 20), so late-bound
 * callers must use these exact numbers.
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
  [TypeLibType((short)2)]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("275480e2-6bab-4e40-be1f-bdf101e8ba4a")]
  public class _ParameterManagerItfClass : IParameterManagerItf
  {
    [DispId(1)]
    public virtual extern IParameterSetsItf ParameterSets
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [DispId(1)]
      get; 
    }

    /// <summary>
    /// Returns IParameterTemplatesItf, whose ResumeTemplate and ResumeTemplateXML build templates
    /// from an open file's IUnknown or from an XML string.
    /// </summary>
    [DispId(2)]
    public virtual extern IParameterTemplatesItf ParameterTemplates
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [DispId(2)]
      get; 
    }

    /// <summary>
    /// This is typed as a single IParameterSetItf, unlike ParameterSets, which returns the
    /// collection of sets.
    /// </summary>
    [DispId(3)]
    public virtual extern IParameterSetItf AllParameters
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [DispId(3)]
      get; 
    }

    [DispId(4)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    public virtual extern void Dump([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);

    [DispId(7)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    public virtual extern void Save([In, MarshalAs(UnmanagedType.BStr)] string bsFilePath);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(8)]
    public virtual extern void Resume([In, MarshalAs(UnmanagedType.BStr)] string bsFilePath);

    [DispId(9)]
    public virtual extern bool DBIsDirty
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [DispId(9)]
      get; 
    }

    /// <summary>
    /// The set is looked up by a BSTR identifier; because it is declared as a method named get_,
    /// callers invoke it explicitly rather than as a property.
    /// </summary>
    [DispId(10)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    public virtual extern IParameterSetItf get_FloatingParameterSet([In, MarshalAs(UnmanagedType.BStr)] string bsId);

    [DispId(14)]
    public virtual extern string ActiveFileName
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [DispId(14)]
      get; 
    }

    [DispId(15)]
    public virtual extern bool ContainsParameterData
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [DispId(15)]
      get; 
    }

    /// <summary>
    /// The parameter identifier is sent as a BSTR; the COM object decides what counts as a
    /// duplicate.
    /// </summary>
    [DispId(20)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    public virtual extern void DeleteDuplicateParameter([In, MarshalAs(UnmanagedType.BStr)] string bsParamId);
  }
}
