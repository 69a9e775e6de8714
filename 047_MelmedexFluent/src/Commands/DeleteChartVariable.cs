/*
 * Removes a chart variable under its container's write lock. Its reference is first dropped from
 * its chart's Variables list, and then the entity itself is removed from the container.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Removes a variable from its convergence chart.</summary>
    [Command("DeleteChartVariable", Namespace = "Fluent")]
    public class DeleteChartVariable : ICommand
    {
        [Parameter]
        public DataReference Variable;

        public void Execute(IFullContext context)
        {
            using (context.ContainerWriteLock(Variable.Container))
            {
                ChartVariableEntity variable = (ChartVariableEntity)context.Project.GetDataObject(Variable);
                // Matching is by name, so every reference in the list that carries this variable's
                // name is removed, duplicates included.
                variable.ContainingChartEntity.Variables.RemoveAll(v => v.Name == variable.Name);
                variable.Container.Remove(variable);
            }
        }

        public static void InvokeAndWait(IFullContext context, DataReference Variable)
        {
            context.InvokeAsync(new DeleteChartVariable { Variable = Variable }).Wait();
        }
    }
}
