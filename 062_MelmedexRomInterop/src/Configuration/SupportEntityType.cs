namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// The supported entity types for defining supports.
    /// </summary>
    public enum SupportEntityType
    {
      /// <summary>
      /// Zero is the default, so an unset support type reads as unknown.
      /// </summary>
      UnknownSupportEntityType = 0,
      Node = 1,
      Element = 2,
      Face = 3,
      Edge = 4
    }
}
