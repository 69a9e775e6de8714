using Melmedex.CFX.Foundation.Utils;

namespace Melmedex.CFX.CFXCore.App
{
  /// <summary>
  /// The file tool that reads the run and results information of solver input and results files,
  /// run in the folder of the file it reads.
  /// </summary>
  public class CFXDFileAppInfo : CFXAppInfo
  {
    public CFXDFileAppInfo(string workDirectory) : base(workDirectory, "cfx5dfile") { }
  }
}
