using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration for Standard Element Data. During the setup process, the user is
    /// responsible for entering all the configuration for Standard Element Data.
    /// </summary>
    public sealed class StdElementDataCfg : Configuration
    {
      /// <summary>
      /// The constructor is private, so instances come only from the base-class factory helpers
      /// wrapping an existing native handle.
      /// </summary>
      private StdElementDataCfg(nint ptr) : base(ptr)
      {
      }

      /// <summary>
      /// The number of Standard Elements.
      /// </summary>
      public uint Count
      {
        // Each accessor forwards straight to the native configuration, so nothing is stored on the
        // managed side and every read reflects the native state.
        get => DoCallRet<uint>(Wrapper.RomStdElementDataCfgGetCount);
        set => DoCall<uint>(Wrapper.RomStdElementDataCfgSetCount, value);
      }

      /// <summary>
      /// The size of the connectivity table in terms of node indexes.
      /// </summary>
      public uint ConnectivityTableSize
      {
        get => DoCallRet<uint>(Wrapper.RomStdElementDataCfgGetConnectivityTableSize);
        set => DoCall<uint>(Wrapper.RomStdElementDataCfgSetConnectivityTableSize, value);
      }
    }
}
