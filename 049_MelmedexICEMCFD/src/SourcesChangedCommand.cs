/*
 * Brings the files tied to Container into line with its sources: it first drops each file whose
 * paths carry no extension that IC registers, then adds one file per upstream source. For each
 * known upstream type found in SourceContainers, it reads that source's transfer and makes sure
 * the meshing transfer's "Connections" dictionary holds a connection to it. It then registers the
 * file that IC reports for that transfer and associates it with Container. Removal runs before any
 * addition, so newly registered upstream files are never checked against the extension list.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.ICEMCFD
{
    /// <summary>
    /// For each file associated with the input container, unassociates and unregisteres the file, if the registered filename is not a valid convention to import. 
    /// For each cached source container, acquires a data connection to its upstream transfer if needed, then registers the upstream file and associates it with the input container.
    /// </summary>
    [Command("SourcesChanged")]
    public class SourcesChangedCommand : Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase
    {
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [Parameter]
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> SourceContainers;

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            IC ic3D = new IC();
            // The extensions are the keys of RegisteredFiles, compared case-sensitively and
            // without a leading dot.
            List<string> registeredExtensions = new List<string>(ic3D.RegisteredFiles().Keys);

            bool isNotValid;
            string extension;
            foreach (DataReference dataReference2 in GetFilesForContainerQuery.InvokeAndWait(context, Container))
            {
                // A file is kept if any one of its paths matches, and removed if none do,
                // including when it has no paths at all.
                isNotValid = true;
                foreach (string filePath in context.Project.FileManager.GetFilePaths(new DataReferenceSet(new DataReference[] { dataReference2 })))
                {
                    // For example, "part.tin" yields "tin", and a path with no extension yields an
                    // empty string.
                    extension = Path.GetExtension(filePath).TrimStart(new char[] { '.' });
                    if (registeredExtensions.Contains(extension))
                    {
                        isNotValid = false;
                    }
                }
                if (isNotValid)
                {
                    // The file is detached from Container before it is unregistered.
                    DisassociateFileWithContainerCommand.InvokeAndWait(context, dataReference2, Container);
                    UnregisterFileCommand.InvokeAndWait(context, dataReference2, true, false);
                }
            }
            List<DataContainerReference> upstreams;
            DataReference upstreamTransfer, meshingTransfer;
            Dictionary<DataReference, Guid> connections;
            string upstreamFile;
            DataReference registeredFile;
            // Types are handled in this fixed order, and types missing from SourceContainers are
            // skipped.
            foreach (var type in new string[] { Constants.UpstreamGeometryType, Constants.UpstreamModelerType, Constants.UpstreamMeshType, Constants.UpstreamMechType, Constants.UpstreamFluentType })
            {
                if (SourceContainers.TryGetValue(type, out upstreams))
                {
                    // Only the first container listed for a type is read.
                    using (context.ContainerReadLock(upstreams[0]))
                    {
                        upstreamTransfer = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(upstreams[0], type));
                    }
                    using (context.ContainerWriteLock(Container))
                    {
                        meshingTransfer = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, Constants.MeshingTransferType));
                        // The dictionary maps each upstream transfer to the connection key it was
                        // given.
                        connections = (Dictionary<DataReference, Guid>)context.Project.GetProperty(meshingTransfer, "Connections");
                    }
                    // A connection is acquired only once per upstream transfer, so repeated runs
                    // reuse the stored key.
                    if (!connections.ContainsKey(upstreamTransfer))
                    {
                        var arguments = new ArgumentDictionary();
                        arguments.Add("Entity", upstreamTransfer);
                        var outputGuid = new Output<Guid>();
                        arguments.Add("ConnectionKey", outputGuid);
                        // "MeshingMesh" and "MechanicalMesh" are both requested as "CMDBMesh", and
                        // every other type is passed through unchanged.
                        arguments.Add("DataType", (type == "MeshingMesh" || type == "MechanicalMesh") ? "CMDBMesh" : type);
                        context.InvokeMethodAndWait(upstreamTransfer, "AcquireDataConnection", arguments);
                        // The key is read from the output that AcquireDataConnection fills in.
                        connections.Add(upstreamTransfer, outputGuid.Get());
                    }
                    // The write lock is taken again because the connection was acquired outside
                    // it, and the dictionary is written back even when nothing was added.
                    using (context.ContainerWriteLock(Container))
                    {
                        context.Project.SetProperty(meshingTransfer, "Connections", connections);
                    }
                    upstreamFile = ic3D.Upstream(context, upstreamTransfer);
                    // A null or empty path from IC means nothing is registered for this type.
                    if (!string.IsNullOrEmpty(upstreamFile))
                    {
                        registeredFile = RegisterFileCommand.InvokeAndWait(context, upstreamFile, null, upstreamTransfer);
                        AssociateFileWithContainerCommand.InvokeAndWait(context, registeredFile, Container);
                    }
                }

            }
        }
    }
}
