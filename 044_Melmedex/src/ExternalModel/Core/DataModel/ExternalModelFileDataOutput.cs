/*
 * Ties an output file registration to a companion ExternalModelFileDataProperty object and manages
 * the two together through persistence, duplication, deletion, reset, clean and XML writing.
 * FileDataProperty is a reference that each lifecycle method binds through the project before
 * acting on the property. Reset and Clean both reset the property, then end in ClearOutputData,
 * which unregisters the file, deletes its directory, drops File and sets Dirty. They differ in
 * that Reset also removes the property object from the container, while Clean keeps it.
 * Duplication re-registers the same file path for the copy and clones the property through its own
 * DuplicateObject.
 */
#region Using Directives

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Core;
using Melmedex.ExternalModel.Core.Commands;
using System;
using System.Xml;
using System.IO;

#endregion // Using Directives

namespace Melmedex.ExternalModel.Core.DataModel
{
    /// <summary>
    /// File output.
    /// </summary>
    [DataEntity("ExternalModelFileDataOutput", Exposure = ExposureLevel.User)]
    public sealed class ExternalModelFileDataOutput : DataObject, IResettable, IDeletable, IDuplicate, ICleanable, IWrite
    {
        #region Public Constants

        /// <summary>
        /// Type name.
        /// </summary>
        public const string Type = "ExternalModelFileDataOutput";

        #endregion // Public Constants

        #region Public Beta Variables

        /// <summary>
        /// File with external model data.
        /// </summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec(Label = "File", Default = null, Exposure = ExposureLevel.User)]
        public DataReference File;

        /// <summary>
        /// File data property.
        /// </summary>
        [Spec(Label = "FileDataProperty", Default = null, Exposure = ExposureLevel.User)]
        public DataReference FileDataProperty;

        /// <summary>
        /// Determines if our file content has changed.
        /// </summary>
        [Spec(Label = "Dirty", Default = true, Exposure = ExposureLevel.User)]
        public bool Dirty;

        /// <summary>
        /// Translation id.
        /// </summary>
        [Spec(Label = "TranslationIdentifier", Default = "", Exposure = ExposureLevel.User)]
        public string TranslationIdentifier;

        #endregion // Public Beta Variables

        #region Public Current variables

        /// <summary>
        /// Current version of this data object.
        /// </summary>
        public int CurrentVersion = 1;

        #endregion // Public Current variables

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="name"> The unique name of the data object. </param>
        /// <param name="container"> The container of the data object. </param>
        public ExternalModelFileDataOutput(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        #endregion // Constructor

        #region Public Methods

        /// <summary>
        /// Stores CurrentVersion under its own key before the base class adds its pairs, so
        /// ProcessAugmentedPersistedData can read it back on load.
        /// </summary>
        public override void AugmentPersistedData(System.Collections.Generic.IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            dataPairs.Add("CurrentVersion", CurrentVersion);

            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Reads the key with the indexer and a direct int cast, so the persisted pairs must
            // contain "CurrentVersion" as an int.
            CurrentVersion = (int)dataPairs["CurrentVersion"];

            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        #endregion // Public Methods

        #region Explicit Interface Methods

        /// <summary>
        /// Cleans this object to a stable state.
        /// </summary>
        void ICleanable.Clean()
        {
            // Unlike Reset, Clean leaves the property object in its container; only its values and
            // the output file are cleared.
            CleanOutput();
        }

        /// <summary>
        /// Duplicates this object.
        /// </summary>
        /// <param name="args"> The duplication arguments. </param>
        /// <returns> The duplicated object. </returns>
        object IDuplicate.DuplicateObject(DuplicateArgs args)
        {
            IExecutionContext context = args.Context;
            var dataModelProject = context.Project;

            // The destination is looked up with ExternalLoadConstants.MagicKey; the `as` cast
            // gives null if the result is not a DataObjectContainer.
            var dataObject = dataModelProject.GetContainerObject(args.ContainerReferenceDestination, ExternalLoadConstants.MagicKey);
            DataObjectContainer destinationContainer = (dataObject) as DataObjectContainer;

            ExternalModelFileDataOutput objectCopy;

            // The copy is built with the destination container, so construction happens under that
            // container's write lock.
            using (((IWriteLockContainer)context).ContainerWriteLock(args.ContainerReferenceDestination))
            {
                objectCopy = new ExternalModelFileDataOutput(Type, destinationContainer);
            }

            // A copy in the same container gets a new id, else the id is kept
            if (args.ContainerReferenceDestination == args.ContainerReferenceSource)
            {
                // WriteData emits TranslationIdentifier as the "Id" attribute, so a copy in the
                // same container gets a fresh Guid to keep the two Ids distinct.
                objectCopy.TranslationIdentifier = Guid.NewGuid().ToString();
            }
            else
            {
                objectCopy.TranslationIdentifier = TranslationIdentifier;
            }

            objectCopy.Dirty = Dirty;

            // Copy the DataOutput part which must stay unique per clone
            if (File != null)
            {
                // The source file's "Location" is read; a null or empty location skips
                // registration and leaves the copy's File unassigned.
                string filename = DataModelHelper.GetProperty<string>((IQueryContext)context, File, "Location");

                if (!string.IsNullOrEmpty(filename))
                {
                    DataReference fileType = GetFileTypeOfFileQuery.InvokeAndWait((IQueryContext)context, filename);
                    // Registers the same path again with its detected file type, so the copy holds
                    // its own file reference instead of sharing the source's.
                    DataReference newFile = RegisterFileCommand.InvokeAndWait((IProtectedContext)context, filename, null, fileType);
                    objectCopy.File = newFile;
                    // Links the new reference to the destination container, the same container
                    // reference that ClearOutputData later passes to UnregisterFile.
                    AssociateFileWithContainerCommand.InvokeAndWait((IProtectedContext)context, newFile, args.ContainerReferenceDestination);
                }
            }

            // The copy's FileDataProperty stays unset unless the bound property clones
            // successfully below.
            ExternalModelFileDataProperty dataProperty = (ExternalModelFileDataProperty)(args.Context.Project.Bind<ExternalModelFileDataProperty>(FileDataProperty));

            IDuplicate duplicateObj = (IDuplicate)dataProperty;

            // The property's DuplicateObject gives the clone a new FilePersistanceId and also
            // clones its supporting files into the destination.
            ExternalModelFileDataProperty clonedDataProperty = duplicateObj != null ? duplicateObj.DuplicateObject(args) as ExternalModelFileDataProperty : null;

            if (clonedDataProperty != null)
            {
                //Update data property parent, pointing to cloned data property
                objectCopy.FileDataProperty = clonedDataProperty.GetDataReference();
            }

            return objectCopy;
        }

        /// <summary>
        /// Deletes this object.
        /// </summary>
        void IDeletable.Delete()
        {
            // The property is deleted first, which deletes its supporting files, and is then
            // removed from this container under a write lock before the output file is handled.
            ExternalModelFileDataProperty property = (ExternalModelFileDataProperty)((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<ExternalModelFileDataProperty>(FileDataProperty);
            IDeletable del;
            if (property != null)
            {
                del = property;
                del.Delete();
            }

            IFullContext context = CurrentContext.AsWriteContext;

            using (((IWriteLockContainer)context).ContainerWriteLock(Container.ContainerReference))
            {
                Container.DeleteDataObject(property);
            }

            // Clean the output file
            if (File != null)
            {
                // Location is read before the file is unregistered, and only its directory is
                // deleted, e.g. "work/run1/model.cdb" removes "work/run1". Unlike ClearOutputData,
                // this path leaves File and Dirty unchanged.
                string filepath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, File, "Location");
                Melmedex.ExternalLoad.Core.FileCommandHelper.UnregisterFile(File, Container.ContainerReference);
                DeleteFileDataOutputDirectory.InvokeAndWait(CurrentContext.AsCommandContext, Path.GetDirectoryName(filepath));
            }
        }

        /// <summary>
        /// Resets this object.
        /// </summary>
        void IResettable.Reset()
        {
            // Reset goes further than Clean by removing the property object from the container.
            ResetOutput();
        }

        void IWrite.WriteData(WriteDataArgs args)
        {
            XmlElement element = args.Element;

            // The Id is written before the owner-document check, so it appears even when no child
            // element can be created.
            element.SetAttribute("Id", this.TranslationIdentifier);

            XmlDocument document = element.OwnerDocument;

            if (document == null)
            {
                return;
            }

            IFullContext context = args.Context;

            if (this.File != null)
            {
                XmlElement outFilesElement = document.CreateElement("OutputFile");
                element.AppendChild(outFilesElement);

                // Only the file name part of Location is written, e.g. "work/run1/model.cdb" is
                // written as "model.cdb".
                var outputfileName = Path.GetFileName(DataModelHelper.GetProperty<string>((IQueryContext)context, this.File, "Location"));
                outFilesElement.SetAttribute("Location", outputfileName);
            }
        }

        #endregion // Explicit Interface Methods

        #region Private Methods

        /// <summary>
        /// Resets the output with parent data and deletes the parent files.
        /// </summary>
        private void ResetOutput()
        {
            // Resetting the property clears its values and supporting files; only then is the
            // property object removed from the container.
            ExternalModelFileDataProperty property = (ExternalModelFileDataProperty)((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<ExternalModelFileDataProperty>(FileDataProperty);
            IResettable resettable;
            if (property != null)
            {
                resettable = property;
                resettable.Reset();
            }

            IFullContext context = CurrentContext.AsWriteContext;

            using (((IWriteLockContainer)context).ContainerWriteLock(Container.ContainerReference))
            {
                Container.DeleteDataObject(property);
            }

            // The output file is cleared last, after the property has been handled.
            ClearOutputData();
        }

        /// <summary>
        /// Cleans the output with parent data but doesn't delete the parent data object.
        /// </summary>
        private void CleanOutput()
        {
            // Same property reset as ResetOutput, but without the container delete, so
            // FileDataProperty still points to a live object afterwards.
            ExternalModelFileDataProperty property = (ExternalModelFileDataProperty)((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<ExternalModelFileDataProperty>(FileDataProperty);
            IResettable resettable;
            if (property != null)
            {
                resettable = property;
                resettable.Reset();
            }

            ClearOutputData();
        }

        /// <summary>
        /// Clears the output data.
        /// </summary>
        private void ClearOutputData()
        {
            // Clean the output file
            if (File != null)
            {
                // The directory is taken from Location before unregistering, as in Delete.
                string filepath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, File, "Location");
                Melmedex.ExternalLoad.Core.FileCommandHelper.UnregisterFile(File, Container.ContainerReference);
                DeleteFileDataOutputDirectory.InvokeAndWait(CurrentContext.AsCommandContext, Path.GetDirectoryName(filepath));
                // Nulling File makes a later clear or Delete skip the unregister and directory
                // removal.
                File = null;
            }

            // Dirty is set even when there was no file, flagging the output as changed, as its
            // default of true does for a new object.
            Dirty = true;
        }

        #endregion // Private Methods
    }
}
