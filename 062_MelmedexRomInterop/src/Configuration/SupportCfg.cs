using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration for Supports. During the setup process, the user is
    /// responsible for entering all the configuration for a Support.
    /// </summary>
    public sealed class SupportCfg : SolverConfiguration
    {
      /// <summary>
      /// The constructor is private, so only base-class helpers create this wrapper around a native
      /// handle.
      /// </summary>
      private SupportCfg(nint ptr) : base(ptr)
      {
      }

      /// <summary>
      /// Describes the entity type on which the support component will be attached.
      /// </summary>
      public SupportEntityType EntitiesType
      {
        // The enum travels to and from the native side by value, so its numbering must match the
        // native definition.
        get => DoCallRet<SupportEntityType>(Wrapper.RomSupportCfgGetEntitiesType);
        set => DoCall(Wrapper.RomSupportCfgSetEntitiesType, value);
      }

      /// <summary>
      /// The number of entities involved in the support definition.
      /// </summary>
      public uint EntityCount
      {
        // This count is kept separately from the entity type, and setting one does not change the
        // other on the managed side.
        get => DoCallRet<uint>(Wrapper.RomSupportCfgGetEntityCount);
        set => DoCall<uint>(Wrapper.RomSupportCfgSetEntityCount, value);
      }
  }
}
