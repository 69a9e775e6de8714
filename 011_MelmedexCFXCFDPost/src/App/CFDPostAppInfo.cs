/*
 * Describes the post-processor application to the shared application-info base: it picks the
 * install subfolder from a static switch and names the environment variable that can override the
 * executable path.
 */
using Melmedex.Core.Preference;
using Melmedex.CFX.Foundation.Utils;


namespace Melmedex.CFX.CFDPost.App
{
  public class CFDPostAppInfo : CFXAppInfo
  {
    public CFDPostAppInfo(string workDirectory) : base(workDirectory, "cfx5post") { ; }

    /// <summary>
    /// This is static, so changing it affects every instance created afterwards.
    /// </summary>
    private static bool _useCFXDirectory = true;
    public static bool UseCFXDirectory
    {
      get { return _useCFXDirectory; }
      set { _useCFXDirectory = value; }
    }

    //
    // installation folder name of the product
    //
    public override string ProductSubdirectory()
    {
      if (!_useCFXDirectory)
        return "CFD-Post";

      return "CFX";
    }

    protected override string OverrideExecutableVariable
    {
      get
      {
        return "WB_CFX_CFDPOST_PATH";
      }
    }
  }
}
