using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Simulation.Core.DataModel;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.Commands{
/// <summary>
/// EntityProperties for the RSM solution task.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static class SolutionRSMTaskEntityProperties
{
	public const string JobId = "JobId";
	public const string StandaloneStatusQuery = "StandaloneStatusQuery";
}
}
