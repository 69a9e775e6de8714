using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Meshing.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class RefreshModel
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container,
            ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly = false)
        {
            context.InvokeAsync(new RefreshModel
            {
                Container = Container,
                UpstreamContainersToRefresh = UpstreamContainersToRefresh,
                IsBatchMode = IsBatchMode,
                IsUpdateFromCADOnly = IsUpdateFromCADOnly
            }).Wait();
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class Save
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Model, string FilePath, bool Force,
            Output<DataReference> CreatedFile)
        {
            InvokeAsync(context, Model, FilePath, Force, CreatedFile).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Model, string FilePath, bool Force,
            Output<DataReference> CreatedFile)
        {
            return context.InvokeAsync(new Save { Model = Model, FilePath = FilePath, Force = Force, CreatedFile = CreatedFile });
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class PreviewGeometry
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new PreviewGeometry { Container = Container }).Wait();
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class SendCommand
    {
        /// <summary>Runs the command through the current context.</summary>
        public static void InvokeAndWait(DataContainerReference Container, string Command, string Language)
        {
            CurrentContext.AsCommandContext.InvokeAsync(new SendCommand { Container = Container, Command = Command, Language = Language }).Wait();
        }
    }
}

namespace Melmedex.Meshing.Core.Commands.Parameters
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class SetOutputParameter
    {
        public static void InvokeAndWait(IProtectedContext context, string ParameterId, object Value, string Units, DataReference SimulationConnection)
        {
            context.InvokeAsync(new SetOutputParameter { ParameterId = ParameterId, Value = Value, Units = Units, SimulationConnection = SimulationConnection }).Wait();
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class SetCADParameter
    {
        public static void InvokeAndWait(IProtectedContext context, string ParameterId, object Value, DataReference SimulationConnection)
        {
            context.InvokeAsync(new SetCADParameter { ParameterId = ParameterId, Value = Value, SimulationConnection = SimulationConnection }).Wait();
        }
    }
}
