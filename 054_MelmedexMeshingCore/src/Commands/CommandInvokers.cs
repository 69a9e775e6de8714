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
            context.InvokeAsync(new Save { Model = Model, FilePath = FilePath, Force = Force, CreatedFile = CreatedFile }).Wait();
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
