/*
 * Links one registered file to the ExternalLoadFileDataProperty and ExternalLoadFileDataOutput
 * objects bound through its references, and carries a description and a Master flag. Reset and
 * delete cascade to the bound property and output and remove them from this object's container
 * under a write lock. They also unregister the file, which clears File to null. Duplication
 * registers the same file location again as a new file for the destination container and
 * duplicates the property and output with the same arguments. WriteData prefers the file and
 * property reached through Output and falls back to this object's own File and FileDataProperty.
 */
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Core.DataModel.DataObjects;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using Melmedex.Core.FileManagement.Commands;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// A data entity to store stream data and its parent container directory.
    /// </summary>
    [DataEntity("ExternalLoadFileData", Exposure = ExposureLevel.None)]
    public sealed class ExternalLoadFileData :
        DataObject,
        IResettable,
        IDeletable,
        IDuplicate,
        IWrite,
        ICleanable
    {
        /// <summary>
        /// The data entity name.
        /// </summary>
        public const string Type = "ExternalLoadFileData";

        /// <summary>
        /// This version is stamped on every save and every XML write, and CurrentVersion starts at
        /// this value for new objects.
        /// </summary>
        private const int NewVersion = 2;

        /// <summary>
        /// The user description.
        /// </summary>
        [Spec(Label = "Description", Default = "", Exposure = ExposureLevel.None)]
        public string Description;

        /// <summary>
        /// The externalload file data file.
        /// </summary>
        [Spec(Label = "File", Default = null, Exposure = ExposureLevel.None)]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference File;

        /// <summary>
        /// The master.
        /// </summary>
        [Spec(Label = "Master", Default = false, Exposure = ExposureLevel.None)]
        public bool Master;

        /// <summary>
        /// The ExternalLoad File Data Property.
        /// </summary>
        [Spec(Label = "FileDataProperty", Default = null, Exposure = ExposureLevel.None)]
        public DataReference FileDataProperty;

        /// <summary>
        /// The ExternalLoad File Data Output.
        /// </summary>
        [Spec(Label = "Output", Default = null, Exposure = ExposureLevel.None)]
        public DataReference Output;

        /// <summary>
        /// The Version number.
        /// </summary>
        public int CurrentVersion = NewVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalLoadFileData"/> class.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container object that holds this data object.</param>
        public ExternalLoadFileData(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <inheritdoc/>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Persists the constant NewVersion rather than CurrentVersion, so an object loaded
            // with an older stored version is saved as version 2.
            dataPairs.Add("CurrentVersion", NewVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <inheritdoc/>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Restores the version saved by AugmentPersistedData; the cast assumes the stored
            // value is a boxed int.
            CurrentVersion = (int)dataPairs["CurrentVersion"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        #region IResettable Members

        /// <inheritdoc/>
        void IResettable.Reset()
        {
            // Reset FileDataProperty
            var fileDataProperty = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileDataProperty>(this.FileDataProperty);
            // Bind yields null when the reference does not resolve, so the nested reset runs only
            // for a property that exists.
            if (fileDataProperty != null)
            {
                // The interface-typed variable is needed to reach the explicitly implemented
                // Reset.
                IResettable replaceFileDataProperty = fileDataProperty;
                replaceFileDataProperty.Reset();
            }

            // Removal from the container happens under the container's write lock, after the
            // property has reset its own state.
            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
            {
                this.Container.DeleteDataObject(fileDataProperty);
            }

            // Reset FileDataOutput
            var fileDataOutput = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileDataOutput>(this.Output);
            // The output goes through the same reset-then-remove order as the property above.
            if (fileDataOutput != null)
            {
                IResettable replaceFileDataOutput = fileDataOutput;
                replaceFileDataOutput.Reset();
            }

            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
            {
                Container.DeleteDataObject(fileDataOutput);
            }

            // Unregisters the file from this object's container and sets File to null. Description
            // and Master then return to their spec defaults of empty and false.
            UnregisterFile();
            this.Description = string.Empty;
            this.Master = false;
        }

        #endregion

        #region IDeletable Members

        /// <inheritdoc/>
        void IDeletable.Delete()
        {
            // Delete unregisters the file first, so the file reference is released even when there
            // is no property to cascade to.
            UnregisterFile();

            // A null FileDataProperty ends the delete here, so in that case the output is neither
            // deleted nor removed from the container.
            if (this.FileDataProperty == null)
            {
                return;
            }

            var queryContext = CurrentContext.AsQueryContext;
            var fileDataProperty = queryContext.Project.Bind<ExternalLoadFileDataProperty>(FileDataProperty);
            // Assigning to the interface type lets the explicitly implemented Delete be called;
            // the null check covers a reference that did not bind.
            IDeletable replacefileDataProperty = fileDataProperty;
            if (replacefileDataProperty != null)
            {
                replacefileDataProperty.Delete();
            }

            var writeContext = CurrentContext.AsWriteContext;
            // The property leaves the container only after its own Delete has run.
            using (writeContext.ContainerWriteLock(Container.ContainerReference))
            {
                Container.DeleteDataObject(fileDataProperty);
            }

            // The output follows the same delete-then-remove order as the property.
            var fileDataOutput = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileDataOutput>(Output);
            if (fileDataOutput != null)
            {
                IDeletable replaceFileDataOutput = fileDataOutput;
                replaceFileDataOutput.Delete();
            }

            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
            {
                Container.DeleteDataObject(fileDataOutput);
            }
        }

        #endregion

        #region IDuplicate Members

        /// <inheritdoc/>
        object IDuplicate.DuplicateObject(DuplicateArgs args)
        {
            ExternalLoadFileData externalLoadFileData;
            // The copy is created in the destination container, looked up with the add-in key, and
            // constructed under that container's write lock.
            DataObjectContainer container = args.Context.Project
                                                        .GetContainerObject(args.ContainerReferenceDestination,
                                                                ExternalLoadConstants.MagicKey)
                                            as DataObjectContainer;
            using (args.Context.ContainerWriteLock(args.ContainerReferenceDestination))
            {
                externalLoadFileData = new ExternalLoadFileData(ExternalLoadFileData.Type , container);
            }

            externalLoadFileData.Description = Description;
            // Master is copied only when duplicating into another container. A copy made in the
            // same container as its source always starts with Master false, while the original
            // keeps its flag.
            if (args.ContainerReferenceDestination != args.ContainerReferenceSource)
            {
                externalLoadFileData.Master = Master;
            }
            else
            {
                externalLoadFileData.Master = false;
            }

            // The copy does not share the file reference. The location is read from the current
            // File and registered again as a new file of the type queried for that path, and the
            // new file is associated with the destination container. An empty or missing location
            // leaves the copy's File unassigned.
            var fileLocation = DataModelHelper.GetProperty<string>(args.Context, File, "Location");
            if (!string.IsNullOrEmpty(fileLocation))
            {
                var newFileType = GetFileTypeOfFileQuery.InvokeAndWait(args.Context, fileLocation);
                var newFileReference = RegisterFileCommand.InvokeAndWait(args.Context, fileLocation, null, newFileType);
                externalLoadFileData.File = newFileReference;
                AssociateFileWithContainerCommand.InvokeAndWait(args.Context, newFileReference,
                    args.ContainerReferenceDestination);
            }

            // Property and output are duplicated with the same args, so they are created in the
            // same destination container. A reference that does not bind, or a duplicate of an
            // unexpected type, leaves the copy's reference unassigned.
            var oldDataProperty = args.Context.Project.Bind<ExternalLoadFileDataProperty>(FileDataProperty);
            IDuplicate replaceDataProperty = oldDataProperty;
            var newDataProperty = replaceDataProperty != null ? replaceDataProperty.DuplicateObject(args) as ExternalLoadFileDataProperty : null;
            if (newDataProperty != null)
            {
                externalLoadFileData.FileDataProperty = newDataProperty.GetDataReference();
            }

            var oldFileDataOutput = args.Context.Project.Bind<ExternalLoadFileDataOutput>(Output);
            // The IDuplicate variable is reused here for the output object.
            replaceDataProperty = oldFileDataOutput;
            var newFileDataOutput = replaceDataProperty != null ? replaceDataProperty.DuplicateObject(args) as ExternalLoadFileDataOutput : null;
            if (newFileDataOutput != null)
            {
                externalLoadFileData.Output = newFileDataOutput.GetDataReference();
            }

            return externalLoadFileData;
        }

        #endregion

        #region IWrite Members

        /// <inheritdoc/>
        void IWrite.WriteData(WriteDataArgs args)
        {
            XmlElement xmlElement = args.Element;
            var context = args.Context;

            // Writes NewVersion, not CurrentVersion, which matches what AugmentPersistedData
            // persists.
            xmlElement.SetAttribute("CurrentVersion", NewVersion.ToString(CultureInfo.InvariantCulture));
            xmlElement.SetAttribute("Description", Description);
            xmlElement.SetAttribute("Master", Master ? "True" : "False");

            string fileLocation = string.Empty;
            string fileName = string.Empty;
            ExternalLoadFileDataProperty externalLoadFileDataProperty;

            // When Output has a File, both the location and the property come from the output;
            // otherwise they come from this object's own File and FileDataProperty.
            var fileReference = DataModelHelper.GetProperty<DataReference>(context, Output, "File");
            if (fileReference != null)
            {
                fileLocation = DataModelHelper.GetProperty<string>(context, fileReference, "Location");
                fileName = Path.GetFileName(fileLocation);
                DataReference fileDataPropertyReference = DataModelHelper.GetProperty<DataReference>(context, Output, "FileDataProperty");
                externalLoadFileDataProperty = context.Project.Bind<ExternalLoadFileDataProperty>(fileDataPropertyReference);
            }
            else
            {
                fileLocation = DataModelHelper.GetProperty<string>(context, File, "Location");
                fileName = Path.GetFileName(fileLocation);
                externalLoadFileDataProperty = context.Project.Bind<ExternalLoadFileDataProperty>(this.FileDataProperty);
            }

            // Only the file name is written, without its directory: for example, loads/run1.csv is
            // written as run1.csv.
            xmlElement.SetAttribute("Location", fileName);

            // Without an owner document no child element can be created, so only the attributes
            // above are written.
            var xmlDocument = xmlElement.OwnerDocument;
            if (xmlDocument == null)
                return;

            // The chosen property writes itself into a nested FileDataProperty element, using new
            // args that carry the same context and format types.
            XmlElement fileDataPropertyXmlElement = xmlDocument.CreateElement("FileDataProperty");
            xmlElement.AppendChild(fileDataPropertyXmlElement);

            // Writes the external load data property dataobjects to the xml file element.
            var externalLoadFileDataPropertyWriteDataArgs = new WriteDataArgs(fileDataPropertyXmlElement, context,
                args.FormatTypes, false);

            IWrite replaceExternalLoadFileDataProperty = externalLoadFileDataProperty;
            replaceExternalLoadFileDataProperty.WriteData(externalLoadFileDataPropertyWriteDataArgs);
        }

        #endregion

        #region ICleanable Members

        /// <inheritdoc/>
        void ICleanable.Clean()
        {
            // Clean cascades only to the output; Description, Master, File and the property are
            // left unchanged.
            var externalLoadFileDataOutput = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileDataOutput>(Output);
            if (externalLoadFileDataOutput != null)
            {
                ICleanable replaceExternalLoadFileDataOutput = externalLoadFileDataOutput;
                replaceExternalLoadFileDataOutput.Clean();
            }
        }
        #endregion

        /// <summary>
        /// Unregister file.
        /// </summary>
        private void UnregisterFile()
        {
            // Unregisters File from the container named in this object's own data reference, then
            // clears the field.
            FileCommandHelper.UnregisterFile(File, this.GetDataReference().Container);
            File = null;
        }
    }
}
