namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// Indicates that some ROM concept can have a solver id.
    /// </summary>
    public interface IIdentifiableBySolver
    {
      /// <summary>
      /// Gets or sets the solver id.
      /// </summary>
      string SolverId { get; set; }
    }
}
