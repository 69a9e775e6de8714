/*
 * Holds the result of a simulation solution: a registered transfer file, an optional metadata
 * file, a downstream container reference, and flags and keys that choose which model data and
 * components are processed. CopyToContainer checks its arguments and then builds a copy through
 * the private constructor. That constructor copies the files into the destination working
 * directory, registers them and associates them with the new container. Reset, Delete and Clean
 * all share UnregisterFileData, which releases the registered files and clears both references. In
 * both copying and unregistering, the metadata file is handled only when a transfer file is
 * present.
 */
using System;
using System.IO;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using ExternalDataDataTransfer = Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;

namespace Melmedex.Simulation.Core.DataModel
{
    [DataEntity("SimulationSolutionOutput", Exposure = ExposureLevel.Hidden)]
    public sealed class SimulationSolutionOutput : DataObject, IResettable, IDeletable, ICleanable
    {
        public const string Type = "SimulationSolutionOutput";

        /// <summary>
        /// The private copy constructor carries this over only when the source has a transfer file,
        /// so a copy made without one has no downstream container.
        /// </summary>
        [Spec(Label = "Downstream", IsParameterizable = false, Exposure = ExposureLevel.Basic, Usage = SpecUsage.Public)]
        public DataContainerReference DownstreamContainer;

        /// <summary>
        /// Gets or sets the reference handle to the file containing the output data.
        /// </summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec(Default = null)]
        public DataReference TransferFile { get; set; }

        /// <summary>
        /// It is copied and unregistered only inside the TransferFile branches, so it is meaningful
        /// only alongside a transfer file.
        /// </summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec(Default = null)]
        public DataReference TransferMetadataFile { get; set; }

        [Spec(Label = "LengthUnit", IsParameterizable = false, Exposure = ExposureLevel.Basic, Usage = SpecUsage.Public)]
        public string LengthUnit { get; set; }

        [Spec(Label = "Process Model Data", IsParameterizable = false, Exposure = ExposureLevel.Basic, Usage = SpecUsage.Public, DeprecatedAlias = "ProcessCoordinateSystems")]
        public bool ProcessModelData { get; set; }

        [Spec(Label = "Process Mesh200 Elements", IsParameterizable = false, Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Public)]
        public bool ProcessMesh200FromCdb { get; set; }

        [Spec(Label = "Process Face Components", Default = true, IsParameterizable = false, Exposure = ExposureLevel.Basic, Usage = SpecUsage.Public)]
        public bool ProcessFaceComponents { get; set; }
        [Spec(Label = "Face Component Key", Default = "", IsParameterizable = false, Exposure = ExposureLevel.Basic, Usage = SpecUsage.Public)]
        public string FaceComponentKey { get; set; }

        [Spec(Label = "Process Element Components", IsParameterizable = false, Exposure = ExposureLevel.Basic, Usage = SpecUsage.Public)]
        public bool ProcessElementComponents { get; set; }
        [Spec(Label = "Element Component Key", IsParameterizable = false, Exposure = ExposureLevel.Basic, Usage = SpecUsage.Public)]
        public string ElementComponentKey { get; set; }

        [Spec(Label = "Process Nodal Components", IsParameterizable = false, Exposure = ExposureLevel.Basic, Usage = SpecUsage.Public)]
        public bool ProcessNodalComponents { get; set; }
        [Spec(Label = "Nodal Component Key", IsParameterizable = false, Exposure = ExposureLevel.Basic, Usage = SpecUsage.Public)]
        public string NodalComponentKey { get; set; }
        public SimulationSolutionOutput(string name) : base(name)
        {

        }

        public SimulationSolutionOutput(string name, DataObjectContainer container) : base(name, container)
        {

        }

        /// <summary>
        /// Gives the copy the source's name and nothing else unless the source has a transfer file;
        /// each file is copied physically and registered afresh, so the copy does not share the
        /// source's file references.
        /// </summary>
        private SimulationSolutionOutput(DataObjectContainer container, string destinationAddinWorkingDirectory, SimulationSolutionOutput other) : base(other.Name, container)
        {
            if (other.TransferFile != null)
            {
                // The Location property of the registered file gives the path of the source file
                // on disk.
                var dirPath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, other.TransferFile, "Location");
                // Only the file name is kept, so for example "results.dat" in the source folder
                // becomes "results.dat" directly under the destination working directory.
                var dirPath1 = Path.Combine(destinationAddinWorkingDirectory, Path.GetFileName(dirPath));
                // Overwrite is enabled, so a file with the same name already in the destination is
                // replaced rather than raising an IOException.
                File.Copy(dirPath, dirPath1, true);
                // The file type is queried from the copied file, and the registration below
                // produces a new reference for that path.
                DataReference fileType = GetFileTypeOfFileQuery.InvokeAndWait(CurrentContext.AsQueryContext, dirPath1);
                TransferFile = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, dirPath1, null, fileType);

                // Without this association the new file would be registered but not attached to
                // the destination container.
                AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, TransferFile, container.ContainerReference);

                if (other.TransferMetadataFile != null)
                {
                    dirPath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, other.TransferMetadataFile, "Location");
                    dirPath1 = Path.Combine(destinationAddinWorkingDirectory, Path.GetFileName(dirPath));
                    File.Copy(dirPath, dirPath1, true);
                    fileType = GetFileTypeOfFileQuery.InvokeAndWait(CurrentContext.AsQueryContext, dirPath1);
                    TransferMetadataFile = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, dirPath1, null, fileType);
                    AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, TransferMetadataFile, container.ContainerReference);
                }

                // The reference is copied as is, so the copy points at the same downstream
                // container as the source.
                this.DownstreamContainer = other.DownstreamContainer;
            }

        }

        /// <summary>
        /// Reset, Delete and Clean all do the same thing: they release the registered files.
        /// </summary>
        void IResettable.Reset()
        {
            UnregisterFileData();
        }

        void IDeletable.Delete()
        {
            UnregisterFileData();
        }

        void ICleanable.Clean()
        {
            UnregisterFileData();
        }

        /// <summary>
        /// Returns a reference to a newly built copy placed in the given container. A null copyArgs
        /// raises ArgumentNullException, and any object that is not a CopyToContainerArguments
        /// raises ArgumentException before any file is touched.
        /// </summary>
        internal DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            if (copyArgs == null)
            {
                throw new ArgumentNullException(nameof(copyArgs));
            }
            ExternalDataDataTransfer.CopyToContainerArguments args = copyArgs as ExternalDataDataTransfer.CopyToContainerArguments;
            if (args == null)
                throw new ArgumentException($"The {nameof(copyArgs)} argument must be of type {nameof(ExternalDataDataTransfer.CopyToContainerArguments)}.");

            // Creating the copy has side effects: files are copied, registered and associated with
            // the container during construction.
            SimulationSolutionOutput copy = new SimulationSolutionOutput(container, args.DestinationAddinWorkingDirectory, this);
            return copy.GetDataReference();
        }

        /// <summary>
        /// Each reference is set to null after it is unregistered, so a second call returns at
        /// once. The metadata file is looked at only once a transfer file has been released.
        /// </summary>
        private void UnregisterFileData()
        {
            if (TransferFile == null)
            {
                return;
            }

            UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, TransferFile, true, true);
            TransferFile = null;

            if (TransferMetadataFile == null)
            {
                return;
            }

            UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, TransferMetadataFile, true, true);
            TransferMetadataFile = null;
        }

    }
}
