using Melmedex.Utilities;

namespace Melmedex.CFX.Foundation.Utils
{
  /// <summary>
  /// Class that is specific to the CFX application
  /// </summary>
  public class CFXAppInfo : AppInfoBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="workDirectory">Associated working directory</param>
    /// <param name="exec">The executable name</param>
    public CFXAppInfo( string workDirectory, string exec )
      : base( workDirectory, exec )
    {
    }

    /// <summary>
    /// Get the product subdirectory that appinfo may be
    /// associated with
    /// </summary>
    /// <returns>Name of the subdirectory</returns>
    public override string ProductSubdirectory()
    {
      // The returned names are fixed strings; renaming any of them changes which subdirectory or
      // environment variable every user of this class refers to.
      return "CFX";
    }

    /// <summary>
    /// Environment variable to get the root (un-versioned)
    /// </summary>
    public override string RootVariable()
    {
      return "CFX5ROOT";
    }

    /// <summary>
    /// Environment variable to get the local root (un-versioned)
    /// </summary>
    public override string LocalRootVariable()
    {
      return "CFX5LOCALROOT";
    }


    /// <summary>
    /// Environment variable to request debug mode starting
    /// </summary>
    public override string DebugVariable()
    {
      // Only the variable's name is given here; whether it is set, and what it holds, is read
      // elsewhere.
      return "RUNCFXDEBUG";
    }

    /// <summary>
    /// Environment variable to request nogui mode starting
    /// </summary>
    public override string NoGuiModeVariable()
    {
      return "RUNCFXNOGUI";
    }
  }
}
