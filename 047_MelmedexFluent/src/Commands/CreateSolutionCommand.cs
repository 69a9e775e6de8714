using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Creates a Fluent solution cell: its container, its SolutionData and launcher settings that follow the setup's. The setup it solves is given, or (in a system) the cell that feeds it its FluentSetup.</summary>
    [Command("CreateSolution", Namespace = "Fluent")]
    public class CreateSolutionCommand : ICommand
    {
        [Parameter(IsOptional = true)]
        public DataContainerReference Setup;

        [Parameter(IsOptional = true)]
        public string Name;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            DataObjectContainer container = new DataObjectContainer(Addin.SolutionContainerType);
            DataContainerReference reference = context.Project.AddContainer(container, Name ?? "Solution", "Fluent solution");
            new SolutionData(container, Setup);
            new RunSettings(container) { UseUpstreamLauncherSettings = true };
            Output.SetIfNotNull(CreatedContainer, reference);
        }
    }
}
