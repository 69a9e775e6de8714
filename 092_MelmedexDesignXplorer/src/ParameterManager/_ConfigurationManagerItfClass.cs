/*
 * Gives managed code access to the COM configuration manager, and the runtime forwards each extern
 * member to the COM object. Configurations are handled by BSTR identifier: NewConfiguration yields
 * one, ActivateConfiguration takes one and ActiveConfiguration reports the current one.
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
  /// IConfigurationManagerItf Interface//
  /// 
  /// </para>
  /// <para>
  /// This is the interface for the Configuration Manager.
  /// </para>
  /// </summary>
  [ComImport]
  [Guid("49ec0382-c724-4026-8023-960518c57c32")]
  [TypeLibType((short)2)]
  [ClassInterface(ClassInterfaceType.None)]
  public class _ConfigurationManagerItfClass : IConfigurationManagerItf
  {
    /// <summary>
    /// Although this is a property, each read is a separate call into the COM object, so two reads
    /// are two calls.
    /// </summary>
    [DispId(1)]
    public virtual extern string NewConfiguration
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [DispId(1)]
      get; 
    }

    /// <summary>
    /// A failure on the COM side comes back as an HRESULT, which the runtime turns into an
    /// exception here.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(2)]
    public virtual extern void ActivateConfiguration([In, MarshalAs(UnmanagedType.BStr)] string bsConfigId);

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(3)]
    public virtual extern void SaveCurrentConfiguration();

    [DispId(4)]
    public virtual extern string ActiveConfiguration
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [DispId(4)]
      get; 
    }

    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [DispId(5)]
    public virtual extern void RestoreBaseConfiguration();
  }
}
