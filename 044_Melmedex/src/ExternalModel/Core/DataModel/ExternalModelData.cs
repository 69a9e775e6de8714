/*
 * Data object that holds an ordered list of references to ExternalModelFileData objects and passes
 * reset, delete, duplicate and XML write operations on to each of them. Reset and Delete bind each
 * reference in the current project and let the child clean up its own sub-objects. They then
 * remove the child from this object's container under a container write lock; only Reset also
 * empties the list. DuplicateObject creates a new instance in the destination container and fills
 * its list with references to duplicated children. WriteData emits the schema version and a
 * FilesData element with one FileData element per reference. CurrentVersion is stored alongside
 * the persisted data and read back on load.
 */
namespace Melmedex.ExternalModel.Core.DataModel
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure;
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
    using System.Security.AccessControl;
    using System.IO;
    using System.Diagnostics.Contracts;
    using Melmedex.ExternalModel.Core.Commands;

    //
    // The Data model classes are documented in the online help.
    //
    /// <summary>
    /// <ClassDoc>
    /// <Description>
    /// ExternalModelData stores metadata that defines each External Model.
    /// </Description>
    /// <Properties>
    /// <Property Name="FilesData" Label="FilesData">
    /// List of FileDataProperty and Result metadata for all External Model files.
    /// </Property>
    /// </Properties>
    /// </ClassDoc>
    ///
    [Melmedex.Core.DataSpecs.DataEntityAttribute("ExternalModelData", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Release)]
    public sealed class ExternalModelData : Melmedex.Core.DataModel.DataObjects.DataObject, Melmedex.Addins.Infrastructure.Interfaces.IResettable, Melmedex.Addins.Infrastructure.Interfaces.IDeletable, Melmedex.Addins.Infrastructure.Interfaces.ICleanable, Melmedex.ExternalLoad.Common.DataModel.IDuplicate, Melmedex.ExternalLoad.Common.DataModel.IWrite
    {
        #region Fields.
        /// <summary>
        /// Also used as the name of the instance DuplicateObject creates.
        /// </summary>
        public const string Type = "ExternalModelData";
        /// <summary>
        /// Order of the references is the order in which children are reset, deleted, duplicated
        /// and written.
        /// </summary>
        [Melmedex.Core.DataSpecs.SpecAttribute(Label = "FilesData", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Release)]
        public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> FilesData;
        #endregion

        // Take care of schema versioning
        public int CurrentVersion = 1;

        // override to ensure that CurrentVersion is added to the database
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Stored under the same key that ProcessAugmentedPersistedData reads, so the two
            // methods must use matching key names.
            dataPairs.Add("CurrentVersion", CurrentVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        // Override to ensure that you process your augmented data
        public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Unboxes the value written by AugmentPersistedData; it is expected to be an int under
            // exactly this key.
            CurrentVersion = (int)dataPairs["CurrentVersion"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Name and container are passed straight to the base data object.
        /// </summary>
        public ExternalModelData(string name, DataObjectContainer container) : base(name, container)
        {
        }

        //Reset()
        void Melmedex.Addins.Infrastructure.Interfaces.IResettable.Reset()
        {
            foreach (var fileDataPropertyRef in this.FilesData)
            {
                // A reference that no longer binds gives null and is skipped.
                ExternalModelFileData fileData = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Bind<ExternalModelFileData>(fileDataPropertyRef);
                if (fileData != null)
                {
                    IResettable resettable = fileData;
                    // The child resets its own sub-objects first, so they are gone before the
                    // child itself is removed.
                    resettable.Reset();
                    // Removal of a data object from this container is done only while its write
                    // lock is held.
                    using (Melmedex.Core.Commands.CurrentContext.AsWriteContext.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        this.Container.DeleteDataObject(fileData);
                    }
                }
            }

            // Cleared after the loop because changing a List during foreach makes the enumerator
            // throw.
            this.FilesData.Clear();
        }

        void Melmedex.Addins.Infrastructure.Interfaces.IDeletable.Delete()
        {
            // One write context is taken once and reused for every lock in the loop.
            IFullContext commandContext = Melmedex.Core.Commands.CurrentContext.AsWriteContext;

            foreach (var fileDataRef in this.FilesData)
            {
                ExternalModelFileData fileData = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Bind<ExternalModelFileData>(fileDataRef);
                if (fileData != null)
                {
                    IDeletable deletable = fileData;
                    // Unlike Reset, the list is left as it is after all children are deleted.
                    deletable.Delete();
                    using (commandContext.ContainerWriteLock(this.Container.ContainerReference))
                    {
                        this.Container.DeleteDataObject(fileData);
                    }
                }
            }
        }

        // Clean()
        void Melmedex.Addins.Infrastructure.Interfaces.ICleanable.Clean()
        {
        }

        // DuplicateObject from IDuplicate
        object Melmedex.ExternalLoad.Common.DataModel.IDuplicate.DuplicateObject(Melmedex.ExternalLoad.Common.DataModel.DuplicateArgs args)
        {
            ExternalModelData duplicateExternalModelData = null;

            // The "as" cast yields null when the object found is not a DataObjectContainer.
            DataObjectContainer container = args.Context.Project.GetContainerObject(args.ContainerReferenceDestination, Melmedex.ExternalLoad.Common.DataModel.ExternalLoadConstants.MagicKey) as DataObjectContainer;
            using (args.Context.ContainerWriteLock(args.ContainerReferenceDestination))
            {
                // Created under the destination container's write lock, named with the Type
                // constant.
                duplicateExternalModelData = new ExternalModelData(ExternalModelData.Type, container);
            }

            // File data
            foreach (var fileDataRef in this.FilesData)
            {
                // A reference that does not bind gives null and is skipped.
                var fileData = args.Context.Project.Bind<ExternalModelFileData>(fileDataRef);
                if (fileData == null)
                {
                    continue;
                }
                // ExternalModelFileData implements IDuplicate, so this cast holds for any bound
                // child.
                var duplicateCapability = (IDuplicate)fileData;
                // The same args are passed on, so each child is duplicated into the same
                // destination container.
                var duplicateFileData = duplicateCapability.DuplicateObject(args) as ExternalModelFileData;

                if (duplicateFileData != null)
                {
                    // Only children whose duplication returns an object are listed; with three
                    // references of which one fails, the copy holds two.
                    duplicateExternalModelData.FilesData.Add(duplicateFileData.GetDataReference());
                }
            }

            return duplicateExternalModelData;
        }

        void Melmedex.ExternalLoad.Common.DataModel.IWrite.WriteData(Melmedex.ExternalLoad.Common.DataModel.WriteDataArgs args)
        {
            var root = args.Element;
            var context = args.Context;
            int count;
            // Invariant culture keeps the number in plain digits, for example "1", whatever the
            // current locale.
            root.SetAttribute("CurrentVersion", this.CurrentVersion.ToString(CultureInfo.InvariantCulture));

            XmlDocument document = root.OwnerDocument;
            // The version attribute is already written, so it stays even when no child elements
            // can be created.
            if (document == null)
            {
                return;
            }

            XmlElement filesElement = document.CreateElement("FilesData");
            root.AppendChild(filesElement);

            count = FilesData.Count;
            // Count equals the number of references, which is also the number of FileData elements
            // written below.
            filesElement.SetAttribute("Count", count.ToString(CultureInfo.InvariantCulture));

            // Write FilesData
            foreach (DataReference fileDataRef in FilesData)
            {

                // create element for fileData
                var fileDataElement = document.CreateElement("FileData");
                // The element is attached before the child fills it, so entries appear in list
                // order.
                filesElement.AppendChild(fileDataElement);

                // use element to create writeDataArgs
                var fileData = context.Project.Bind<ExternalModelFileData>(fileDataRef);
                // Each child writes into its own FileData element.
                var argsData = new WriteDataArgs(fileDataElement, context);
                var bindCapability = (IWrite)fileData;
                bindCapability.WriteData(argsData);
            }
        }
    }
}
