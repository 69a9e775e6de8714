/*
 * Data object for one external model file: a description, a registered file reference, and
 * references to a property object and an output object. Reset and Delete pass the operation on to
 * the property and output objects, remove both from this object's container under write locks, and
 * release the registered file through UnregisterFile. Reset releases the file last and Delete
 * releases it first. DuplicateObject registers the same file location again for the destination
 * container and duplicates both sub-objects with the same arguments. WriteData records the
 * version, the description and only the file name of the location, then nests the property and
 * output elements. The version saved is always NewVersion, while the version read on load is kept
 * in CurrentVersion.
 */
namespace Melmedex.ExternalModel.Core.DataModel
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure;
    using Melmedex.Addins.Infrastructure.DesignPoints;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Units;
    using Melmedex.ExternalLoad.Common;
    using Melmedex.ExternalLoad.Common.DataModel;
    using Melmedex.ExternalLoad.Core;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Management;
    using Melmedex.Core.ProgressMonitoring;
    using System.Xml;

    //
    // The Data model classes are documented in the online help.
    //
    /// <summary>
    /// <ClassDoc>
    /// <Description>
    /// ExternalModelFileData stores data associated and helps manage an External Model file.
    /// </Description>
    /// <Properties>
    /// <Property Name="Description" Label="Description">
    /// User facing description.
    /// </Property>
    /// <Property Name="File" Label="File">
    /// User selected external model file.
    /// </Property>
    /// <Property Name="FileDataProperty" Label="FileDataProperty">
    /// Associated FileDataProperty.
    /// </Property>
    /// <Property Name="Output" Label="Output">
    /// Results data associated with the External Model file.
    /// </Property>
    /// </Properties>
    /// </ClassDoc>
    ///
    [Melmedex.Core.DataSpecs.DataEntityAttribute("ExternalModelFileData", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Release)]
    public sealed class ExternalModelFileData : Melmedex.Core.DataModel.DataObjects.DataObject, Melmedex.Addins.Infrastructure.Interfaces.IResettable, Melmedex.Addins.Infrastructure.Interfaces.IDeletable, Melmedex.Addins.Infrastructure.Interfaces.ICleanable, Melmedex.ExternalLoad.Common.DataModel.IDuplicate, Melmedex.ExternalLoad.Common.DataModel.IWrite
    {

        #region Fields.
        /// <summary>
        /// Also used as the name of the instance DuplicateObject creates.
        /// </summary>
        public const string Type = "ExternalModelFileData";
        [Melmedex.Core.DataSpecs.SpecAttribute(Label = "Description", Default = "", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Release)]
        public string Description;
        [Melmedex.Addins.Infrastructure.DesignPoints.DesignPointFileAttribute(DesignPointMap = true)]
        [Melmedex.Core.DataSpecs.SpecAttribute(Label = "File", Default = null, Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Release)]
        public Melmedex.Core.DataModel.DataReference File;
        /// <summary>
        /// Bound as ExternalModelFileDataProperty wherever it is used in this class.
        /// </summary>
        [Melmedex.Core.DataSpecs.SpecAttribute(Label = "FileDataProperty", Default = null, Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Release)]
        public Melmedex.Core.DataModel.DataReference FileDataProperty;
        /// <summary>
        /// Bound as ExternalModelFileDataOutput wherever it is used in this class.
        /// </summary>
        [Melmedex.Core.DataSpecs.SpecAttribute(Label = "Output", Default = null, Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Release)]
        public Melmedex.Core.DataModel.DataReference Output;
        #endregion

        // Take care of schema versioning
        public int CurrentVersion = NewVersion;
        // The current version of the schema version of this object
        private const int NewVersion = 2;

        /// <summary>
        /// Name and container are passed straight to the base data object; CurrentVersion starts at
        /// NewVersion.
        /// </summary>
        public ExternalModelFileData(string name, DataObjectContainer container) : base(name, container)
        {
        }

        // override to ensure that CurrentVersion is added to the database
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Saves NewVersion rather than the CurrentVersion field, so an object loaded with
            // version 1 is saved again as version 2.
            dataPairs.Add("CurrentVersion", NewVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        // Override to ensure that you process your augmented data
        public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The loaded number replaces the default, so an object read as version 1 reports 1
            // until its next save.
            CurrentVersion = (int)dataPairs["CurrentVersion"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        //Reset()
        void Melmedex.Addins.Infrastructure.Interfaces.IResettable.Reset()
        {
            // Binding gives null when the reference does not resolve, in which case the
            // sub-object's reset is skipped.
            ExternalModelFileDataProperty propData = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Bind<ExternalModelFileDataProperty>(this.FileDataProperty);
            if (propData != null)
            {
                IResettable resettable = propData;
                resettable.Reset();
            }
            using (Melmedex.Core.Commands.CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
            {
                // The property object is removed from this object's container after its own reset.
                this.Container.DeleteDataObject(propData);
            }

            // Same sequence for the output object: reset it if it binds, then remove it under the
            // write lock.
            ExternalModelFileDataOutput outputData = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Bind<ExternalModelFileDataOutput>(this.Output);
            if (outputData != null)
            {
                IResettable resettable = outputData;
                resettable.Reset();
            }
            using (Melmedex.Core.Commands.CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
            {
                this.Container.DeleteDataObject(outputData);
            }

            // The file is released after both sub-objects are gone; this also sets File to null.
            this.UnregisterFile();
            // Matches the declared default of an empty description.
            this.Description = string.Empty;
        }

        void Melmedex.Addins.Infrastructure.Interfaces.IDeletable.Delete()
        {
            // The file is released before the property check, so it goes even when there is no
            // property reference.
            UnregisterFile();

            // Without a property reference the method returns here, and the output object is not
            // deleted either.
            if (this.FileDataProperty == null)
            {
                return;
            }

            ExternalModelFileDataProperty propData = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Bind<ExternalModelFileDataProperty>(this.FileDataProperty);
            // The assignment keeps a null binding as null, which the check below relies on.
            IDeletable deletable = propData;
            if (deletable != null)
            {
                deletable.Delete();
            }
            IFullContext commandContext = Melmedex.Core.Commands.CurrentContext.AsWriteContext;
            // Removal from this container happens under its write lock, after the property object
            // has deleted its own data.
            using (commandContext.ContainerWriteLock(this.Container.ContainerReference))
            {
                this.Container.DeleteDataObject(propData);
            }

            // The output object is deleted and then removed from the container in the same way as
            // the property object.
            ExternalModelFileDataOutput outputData = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Bind<ExternalModelFileDataOutput>(Output);
            if (outputData != null)
            {
                IDeletable outputDeletable = outputData;
                outputDeletable.Delete();
            }
            using (Melmedex.Core.Commands.CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
            {
                this.Container.DeleteDataObject(outputData);
            }
        }

        object Melmedex.ExternalLoad.Common.DataModel.IDuplicate.DuplicateObject(Melmedex.ExternalLoad.Common.DataModel.DuplicateArgs args)
        {
            ExternalModelFileData duplicateExternalModelData = null;

            // The "as" cast yields null when the object found is not a DataObjectContainer.
            DataObjectContainer container = args.Context.Project.GetContainerObject(args.ContainerReferenceDestination, Melmedex.ExternalLoad.Common.DataModel.ExternalLoadConstants.MagicKey) as DataObjectContainer;
            using (args.Context.ContainerWriteLock(args.ContainerReferenceDestination))
            {
                // Created under the destination container's write lock, named with the Type
                // constant.
                duplicateExternalModelData = new ExternalModelFileData(ExternalModelFileData.Type, container);
            }

            // Description is copied as is; the references below are filled in only when their copy
            // succeeds.
            duplicateExternalModelData.Description = this.Description;

            // Duplicate File
            string originalFileLocation = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(args.Context, this.File, "Location");

            // Don't try to register an external file that doesn't exist.
            if (!string.IsNullOrEmpty(originalFileLocation))
            {
                // The file type is resolved from the location before registering, and the
                // registration result is needed to associate the file with the destination
                // container.
                DataReference fileType = GetFileTypeOfFileQuery.InvokeAndWait(args.Context, originalFileLocation);
                DataReference fileDataReference = RegisterFileCommand.InvokeAndWait(args.Context, originalFileLocation, null, fileType);
                duplicateExternalModelData.File = fileDataReference;
                // Ties the newly registered file to the destination container, not to the source
                // one.
                AssociateFileWithContainerCommand.InvokeAndWait(args.Context, fileDataReference, args.ContainerReferenceDestination);
            }

            // Duplicate fileDataProperty
            var dupFileDataPropertyData = args.Context.Project.Bind<ExternalModelFileDataProperty>(this.FileDataProperty);
            // Casting a null binding gives null, which the conditional below turns into no
            // duplicate.
            var duplicateCapabilityFileDataProp = (IDuplicate)dupFileDataPropertyData;
            var duplicateFileDataPropertyData = duplicateCapabilityFileDataProp != null ? duplicateCapabilityFileDataProp.DuplicateObject(args) as ExternalModelFileDataProperty : null;
            if (duplicateFileDataPropertyData != null)
            {
                // When no copy is made, the duplicate's FileDataProperty keeps its default of
                // null.
                duplicateExternalModelData.FileDataProperty = duplicateFileDataPropertyData.GetDataReference();
            }

            // Duplicate outputFiles
            var dupOutputFiles = args.Context.Project.Bind<ExternalModelFileDataOutput>(this.Output);
            // The same variable is reused for the output's IDuplicate; an output that does not
            // bind is not duplicated.
            duplicateCapabilityFileDataProp = (IDuplicate)dupOutputFiles;
            // Same conditional as for the property object; an output that does not bind is not
            // duplicated.
            var duplicateOutputFiles = duplicateCapabilityFileDataProp != null ? duplicateCapabilityFileDataProp.DuplicateObject(args) as ExternalModelFileDataOutput : null;
            if (duplicateOutputFiles != null)
            {
                // When no copy is made, the duplicate's Output keeps its default of null.
                duplicateExternalModelData.Output = duplicateOutputFiles.GetDataReference();
            }

            // Returned even when some parts could not be copied; callers see partial duplicates as
            // a normal result.
            return duplicateExternalModelData;
        }

        void Melmedex.ExternalLoad.Common.DataModel.IWrite.WriteData(Melmedex.ExternalLoad.Common.DataModel.WriteDataArgs args)
        {
            var root = args.Element;
            var context = args.Context;

            // Writes the constant NewVersion, matching what AugmentPersistedData saves, rather
            // than the loaded CurrentVersion.
            root.SetAttribute("CurrentVersion", ExternalModelFileData.NewVersion.ToString(CultureInfo.InvariantCulture));
            root.SetAttribute("Description", this.Description);

            // Write file location, if file exists
            string fileLocation = string.Empty;
            string fileName = string.Empty;
            ExternalModelFileDataProperty fileContainerData;
            ExternalModelFileDataOutput outputContainerData = context.Project.Bind<ExternalModelFileDataOutput>(this.Output);
            // Reads the registered file's "Location" property through the data model helper.
            fileLocation = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, this.File, "Location");
            // Keeps only the last path segment, for example "models/part.dat" becomes "part.dat".
            fileName = System.IO.Path.GetFileName(fileLocation);

            fileContainerData = context.Project.Bind<ExternalModelFileDataProperty>(this.FileDataProperty);

            // Only the file name is written, not the full path.
            root.SetAttribute("Location", fileName);

            XmlDocument document = root.OwnerDocument;
            // Version, description and file name are already written, so they stay even when no
            // nested elements can be created.
            if (document == null)
            {
                return;
            }

            // Write fileContainerData
            XmlElement filePropElement = document.CreateElement("FileDataProperty");
            // AppendChild returns the appended node, so fileElement is the FileDataProperty
            // element itself.
            XmlNode fileElement = root.AppendChild(filePropElement);
            var argsFileData = new WriteDataArgs(filePropElement, context);
            var bindCapability = (IWrite)fileContainerData;
            bindCapability.WriteData(argsFileData);

            // Write OutputFiles
            XmlElement outputFileElement = document.CreateElement("OutputFiles");
            // OutputFiles is appended inside the FileDataProperty element, not beside it under the
            // root.
            XmlNode outputFile = fileElement.AppendChild(outputFileElement);
            argsFileData = new WriteDataArgs(outputFileElement, context);
            bindCapability = (IWrite)outputContainerData;
            // The output object writes its data into the nested OutputFiles element.
            bindCapability.WriteData(argsFileData);
        }

        void Melmedex.Addins.Infrastructure.Interfaces.ICleanable.Clean()
        {
        }

        #region Private
        private void UnregisterFile()
        {
            // dispose of the previously selected file if necessary
            if (this.File != null)
            {
                // The file is detached from this object's container before it is unregistered.
                DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.File, this.GetDataReference().Container);
                // Only CommandFailedException is swallowed here; other exceptions still propagate
                // to the caller.
                try
                {
                    UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.File, null, false);
                }
                catch (CommandFailedException)
                {
                    // ignore any exceptions that happen on cleanup
                    // INTENTIONALLY LEFT BLANK
                }
                // Cleared even when unregistering failed, so a second call finds no file and does
                // nothing.
                this.File = null;
            }
        }
        #endregion
    }
}
