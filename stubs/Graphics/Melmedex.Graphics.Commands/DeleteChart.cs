// Stand-in of the host charting library (see README): the charting commands, written from part 017's calls.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    /// <summary>Deletes a chart, its series and the parts it was made with (axes, legend and its viewport, render style).</summary>
    public static class DeleteChart
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference chart)
        {
            ChartBase owner = context.Project.Bind<ChartBase>(chart);
            foreach (DataReference variable in owner.Variables.ToArray())
            {
                RemoveVariableFromChart.InvokeAndWait(context, variable);
            }
            List<DataReference> parts = new List<DataReference>();
            ChartXY xy = owner as ChartXY;
            if (xy != null)
            {
                parts.AddRange(new[] { xy.Style, xy.XAxis, xy.YAxis, xy.Legend, (xy as ChartXYZ)?.ZAxis });
                if (xy.Legend != null) parts.Add(context.Project.Bind<Legend>(xy.Legend)?.Viewport);
            }
            if (owner is MultiAxisChart multiAxis) parts.AddRange(new[] { multiAxis.Style, multiAxis.Legend });
            if (owner is ChartPie pie) parts.AddRange(new[] { pie.Style, pie.Legend });
            foreach (DataReference part in parts.Where(p => p != null))
            {
                DataObject removed = context.Project.TryBind<DataObject>(part);
                removed?.Container?.Remove(removed);
            }
            owner.Container.Remove(owner);
        }
    }
}
