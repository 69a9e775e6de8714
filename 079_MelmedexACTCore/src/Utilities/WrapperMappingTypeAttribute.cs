namespace Melmedex.ACT.Core.Utilities
{
  using System;

  /// <summary>
  /// Maps conversion between the wrapper type and its underlying type.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
  public class WrapperMappingTypeAttribute : Attribute
  {
    /// <summary>
    /// Type that this instance wraps.
    /// </summary>
    public Type ReturnType { get; private set; }

    /// <summary>
    /// Constructor.
    /// </summary>
    public WrapperMappingTypeAttribute(Type type)
    {
      // The type stored here is the underlying type that the marked field or property maps to.
      this.ReturnType = type;
    }
  }
}
