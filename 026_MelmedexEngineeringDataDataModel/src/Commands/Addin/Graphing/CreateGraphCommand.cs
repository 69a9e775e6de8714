// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using System;
using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Commands
{
    public partial class Addin
    {
        /// <summary>The graphing commands (the first commit brings them in with a using of `Commands.Addin.Graphing`).</summary>
        public static class Graphing
        {
            /// <summary>Makes (or makes again) the chart of a source key with the chart plug-in that charts it.</summary>
            public static class CreateGraphCommand
            {
                public static void DoCreateGraph(IFullContext context, SourceKey sourceKey)
                {
                    IChartPlugin plugin = Commands.GraphingManager.Instance.GetChartPlugin(context, sourceKey);
                    if (plugin == null)
                        throw new InvalidOperationException("No chart plug-in charts " + sourceKey + ".");
                    using (Commands.GraphingManager.Instance.Generating(sourceKey))
                        plugin.UpdateChart(context, sourceKey);
                }
            }
        }
    }
}
