using Melmedex.CFX.Foundation.Utils;

namespace Melmedex.CFX.CFXCore.App
{
  /// <summary>
  /// The solver manager of a solution cell: the solver program started without a run, in the
  /// project's folder, to monitor and define runs.
  /// </summary>
  public class CFXSolverManagerAppInfo : CFXAppInfo
  {
    public CFXSolverManagerAppInfo(string workDirectory) : base(workDirectory, "cfx5solve") { }
  }
}
