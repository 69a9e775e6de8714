/*
 * Holds the results of an RBD solve: references to a transfer file and its metadata file, plus
 * spec-driven flags and keys that choose which mesh and component data get processed.
 * CopyToContainer checks its arguments and then calls the private constructor. That constructor
 * copies the files on disk into the destination working directory, registers the copies and
 * associates them with the new container. Reset, Delete and Clean all go through
 * UnregisterFileData, which unregisters the files and clears their references. Both when copying
 * and when unregistering, the metadata file is handled only if a transfer file is present.
 */
using System;
using System.IO;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Represents output from the solver progression in a RBD case.
    /// </summary>
    [DataEntity(RBDSimulationSolutionOutput.Type, Exposure = ExposureLevel.Engineer)]
    public sealed class RBDSimulationSolutionOutput : DataObject, IResettable, IDeletable, ICleanable
    {
        
        #region DataObject Setup
        /// <summary>
        /// The DataEntity attribute uses this constant as the entity type name, so changing it
        /// changes the type this class is registered under.
        /// </summary>
        public const string Type = "RBDSimulationSolutionOutput";

        /// <summary>
        /// This is a public field rather than a property. The copy constructor carries it over only
        /// when the source has a transfer file.
        /// </summary>
        [Spec(Label = "Downstream", IsParameterizable = false, Exposure = ExposureLevel.None)]
        public DataContainerReference DownstreamContainer;

        /// <summary>
        /// Both file references start as null. The copy constructor sets them, and
        /// UnregisterFileData clears them again.
        /// </summary>
        [Spec(Default = null)]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference TransferFile { get; set; }

        [Spec(Default = null)]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference TransferMetadataFile { get; set; }

        [Spec(Label = "LengthUnit", IsParameterizable = false, Exposure = ExposureLevel.None)]
        public string LengthUnit { get; set; }

        [Spec(Label = "ProcessModelData", IsParameterizable = false, Exposure = ExposureLevel.None)]
        public bool ProcessModelData { get; set; }

        [Spec(Label = "Process Mesh200 Elements", IsParameterizable = false, Exposure = ExposureLevel.Engineer)]
        public bool ProcessMesh200FromCdb { get; set; }

        /// <summary>
        /// This is the only process flag with an explicit default (true). Its key defaults to an
        /// empty string.
        /// </summary>
        [Spec(Label = "Process Face Components", Default = true, IsParameterizable = false, Exposure = ExposureLevel.None)]
        public bool ProcessFaceComponents { get; set; }

        [Spec(Label = "Face Component Key", Default = "", IsParameterizable = false, Exposure = ExposureLevel.None)]
        public string FaceComponentKey { get; set; }

        [Spec(Label = "Process Element Components", IsParameterizable = false, Exposure = ExposureLevel.None)]
        public bool ProcessElementComponents { get; set; }

        [Spec(Label = "Element Component Key", IsParameterizable = false, Exposure = ExposureLevel.None)]
        public string ElementComponentKey { get; set; }

        [Spec(Label = "Process Nodal Components", IsParameterizable = false, Exposure = ExposureLevel.None)]
        public bool ProcessNodalComponents { get; set; }

        [Spec(Label = "Nodal Component Key", IsParameterizable = false, Exposure = ExposureLevel.None)]
        public string NodalComponentKey { get; set; }

        #endregion
        

        #region Constructors and DataModel Methods

        /// <summary>
        /// Creates a RBD solution output instance
        /// </summary>
        /// <param name="name">Output name</param>
        public RBDSimulationSolutionOutput(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Creates a RBD solution output instance under a specified container.
        /// </summary>
        /// <param name="name">Output name</param>
        /// <param name="container">Parent container</param>
        public RBDSimulationSolutionOutput(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="container">Parent container of the copy</param>
        /// <param name="destinationAddinWorkingDirectory">Directory the files are copied to</param>
        /// <param name="other">Output to copy</param>
        private RBDSimulationSolutionOutput(DataObjectContainer container, string destinationAddinWorkingDirectory, RBDSimulationSolutionOutput other)    
            : base(other.Name, container)
        {
            // Both files are copied only when the source has a transfer file. The metadata file is
            // copied inside the same check, and only when the source also has a metadata file.
            if (other.TransferFile != null)
            {
                // The source file's path comes from its "Location" property. The copy keeps the
                // same file name under the destination directory, so a source at "run\result.dat"
                // with destination "copy" ends up at "copy\result.dat".
                string sourceFilePath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, other.TransferFile, "Location");
                string destFilePath = Path.Combine(destinationAddinWorkingDirectory, Path.GetFileName(sourceFilePath));
                // Overwrite is on, so a file with the same name already in the destination
                // directory is replaced instead of throwing.
                File.Copy(sourceFilePath, destFilePath, true);
                // The file type is taken from the copied file. Registering it yields the
                // DataReference that the association step needs, so these calls must stay in this
                // order.
                var fileType = GetFileTypeOfFileQuery.InvokeAndWait(CurrentContext.AsQueryContext, destFilePath);
                TransferFile = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, destFilePath, owner: null, fileTypeRef: fileType);
                AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, TransferFile, container.ContainerReference);

                // The metadata file goes through the same copy, register and associate steps, but
                // only when the source has one.
                if (other.TransferMetadataFile != null)
                {
                    sourceFilePath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, other.TransferMetadataFile, "Location");
                    destFilePath = Path.Combine(destinationAddinWorkingDirectory, Path.GetFileName(sourceFilePath));
                    File.Copy(sourceFilePath, destFilePath, true);
                    fileType = GetFileTypeOfFileQuery.InvokeAndWait(CurrentContext.AsQueryContext, destFilePath);
                    TransferMetadataFile = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, destFilePath, owner: null, fileTypeRef: fileType);
                    AssociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, TransferMetadataFile, container.ContainerReference);
                }

                // Because this assignment sits inside the transfer-file check, copying a source
                // that has no transfer file leaves DownstreamContainer at its default.
                DownstreamContainer = other.DownstreamContainer;
            }
        }

        /// <summary>
        /// Reset implementation.
        /// </summary>
        void IResettable.Reset()
        {
            // Reset, Delete and Clean share one behaviour: the registered files are unregistered
            // and the references cleared.
            UnregisterFileData();
        }

        /// <summary>
        /// Delete implementation.
        /// </summary>
        void IDeletable.Delete()
        {
            UnregisterFileData();
        }

        /// <summary>
        /// Clean implementation.
        /// </summary>
        void ICleanable.Clean()
        {
            UnregisterFileData();
        }

        /// <summary>
        /// copyArgs is typed as object and must be a CopyToContainerArguments. Null throws
        /// ArgumentNullException, and any other type throws ArgumentException.
        /// </summary>
        internal DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            if (copyArgs == null)
            {
                throw new ArgumentNullException("copyArgs");
            }
            CopyToContainerArguments args = (copyArgs as CopyToContainerArguments);
            if (args == null)
            {
                throw new ArgumentException("The copyArgs argument must be of type CopyToContainerArguments.");
            }

            // create the copy of this output
            RBDSimulationSolutionOutput thisCopy = new RBDSimulationSolutionOutput(container, args.DestinationAddinWorkingDirectory, this);
            // Returns a reference to the newly built copy, not to this instance.
            return thisCopy.GetDataReference();
        }

        /// <summary>
        /// Unregister the file data
        /// </summary>
        private void UnregisterFileData()
        {
            // Metadata is unregistered only inside this check, so a metadata reference left alone
            // without a transfer file is not touched here.
            if (TransferFile != null)
            {
                // Unregistering passes both removeFileProxy and deleteFile as true.
                UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, TransferFile, removeFileProxy: true, deleteFile: true);
                // Setting the reference to null after unregistering makes a repeated Reset, Delete
                // or Clean skip this block instead of unregistering the same file twice.
                TransferFile = null;

                if (TransferMetadataFile != null)
                {
                    UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, TransferMetadataFile, removeFileProxy: true, deleteFile: true);
                    TransferMetadataFile = null;
                }
            }
        }
        
        #endregion
    }
}
