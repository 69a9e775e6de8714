/*
 * Gathers facts about a setup cell in one query: how many registered files are meshes, how many
 * upstream connections it has, how many meshes it holds, and whether its solver runs. Each result
 * is an optional Output that is set through Output.SetIfNotNull, and a missing setup yields zero
 * counts.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Common;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Query
{
    /// <summary>What a setup cell holds before a case is imported over it: its mesh files, the cells that feed it, the meshes it holds, and whether its solver runs.</summary>
    [Query("GetContainerInfo", Namespace = "Fluent")]
    public class GetContainerInfo : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public Output<int> MeshFileCount;

        [Parameter(IsOptional = true)]
        public Output<int> InputPinCount;

        [Parameter(IsOptional = true)]
        public Output<int> MeshCount;

        [Parameter(IsOptional = true)]
        public Output<bool> IsRunning;

        public void Execute(IQueryContext context)
        {
            SetupData setup = Utilities.GetFluentSetupObject(Container, context);
            // Types each registered file by its name through FileTypeManager, and counts only the
            // ones typed Mesh.
            int meshFiles = setup == null ? 0 : setup.Files.Count(f => FileTypeManager.Instance.GetFileType(context, f.Name) == FileType.Mesh);
            int inputs = setup == null || setup.UpstreamConnectionObjects == null ? 0 : setup.UpstreamConnectionObjects.Count;
            // An imported case counts as exactly one mesh, whatever the files are. For example, a
            // cell with a case and three mesh files reports 1, and the same cell without a case
            // reports 3.
            int meshes = setup != null && !string.IsNullOrEmpty(setup.CaseFile) ? 1 : meshFiles;
            Output.SetIfNotNull(MeshFileCount, meshFiles);
            Output.SetIfNotNull(InputPinCount, inputs);
            Output.SetIfNotNull(MeshCount, meshes);
            Output.SetIfNotNull(IsRunning, Utilities.IsFluentRunning(context, Container));
        }

        /// <summary>
        /// Callers pass only the outputs they want. The call blocks until the query ends.
        /// </summary>
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<int> MeshFileCount, Output<int> InputPinCount, Output<int> MeshCount, Output<bool> IsRunning)
        {
            context.InvokeAsync(new GetContainerInfo { Container = Container, MeshFileCount = MeshFileCount, InputPinCount = InputPinCount, MeshCount = MeshCount, IsRunning = IsRunning }).Wait();
        }
    }
}
