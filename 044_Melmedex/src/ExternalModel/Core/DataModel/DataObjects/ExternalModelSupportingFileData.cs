/*
 * Persists one supporting file of an external model: a reference to a registered project file,
 * plus its identifier, format type and description. Reset and Delete unregister the file from this
 * object's container. Duplicate registers the file again and associates the new registration with
 * the destination container, so the copy owns a registration of its own. WriteData emits XML that
 * carries only the file's name and its immediate parent folder, never the full path. A version
 * number travels with the persisted data and is read back on load.
 */
namespace Melmedex.ExternalModel.Core.DataModel.DataObjects
{
    using Melmedex.Addins.Infrastructure.DesignPoints;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.ExternalLoad.Common.DataModel;
    using Melmedex.ExternalLoad.Core.DataModel;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    [DataEntity("ExternalModelSupportingFileData", Exposure = ExposureLevel.None)]
    public sealed class ExternalModelSupportingFileData : DataObject, IResettable, IDeletable, IDuplicate, IWrite, ICleanable
    {
        #region Public Members

        /// <summary>
        /// Also serves as the object name passed to the constructor when DuplicateObject creates
        /// the copy.
        /// </summary>
        public const string Type = "ExternalModelSupportingFileData";

        /// <summary>
        /// Holds the reference to the registered project file. Its "Location" property gives the
        /// path used by WriteData and DuplicateObject.
        /// </summary>
        [Spec(Label = "File", Default = null, Exposure = ExposureLevel.None)]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference File;

        [Spec(Label = "FileIdentifier", Default = null, Exposure = ExposureLevel.None)]
        public string FileIdentifier;

        [Spec(Label = "Type", Default = SupportFileFormatType.Info, Exposure = ExposureLevel.None)]
        public SupportFileFormatType FileType;

        [Spec(Label = "Description", Default = null, Exposure = ExposureLevel.None)]
        public string Description;

        #endregion Public Members

        #region Constructor

        public ExternalModelSupportingFileData(string name, DataObjectContainer container) : base(name, container) { }

        #endregion Constructor

        #region AugmentPersistedDataTests

        /// <summary>
        /// Starts at 1 for new objects and is replaced by the persisted value on load. It is also
        /// written as an XML attribute.
        /// </summary>
        public int CurrentVersion = 1;
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Stored under the same key that ProcessAugmentedPersistedData reads back.
            dataPairs.Add("CurrentVersion", CurrentVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Unboxing to int requires the stored value to be a boxed int. Data saved without this
            // key cannot be read by this method.
            CurrentVersion = (int)dataPairs["CurrentVersion"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        #endregion AugmentPersistedDataTests

        #region IResettable Members

        /// <summary>
        /// Clears the descriptive fields back to their spec defaults, unregisters the file from
        /// this object's container and clears the File reference.
        /// </summary>
        void IResettable.Reset()
        {
            FileType = SupportFileFormatType.Info;
            Description = null;
            FileIdentifier = null;
            // Unregistering must happen before File is cleared, because afterwards the reference
            // to the file is lost.
            ExternalModelFileCommandHelper.UnregisterFile(File, GetDataReference().Container);
            File = null;
        }

        #endregion IResettable Members

        #region IWrite Members

        void IWrite.WriteData(WriteDataArgs args)
        {
            XmlElement xmlElement = args.Element;
            IFullContext context = args.Context;

            xmlElement.SetAttribute("CurrentVersion", CurrentVersion.ToString(CultureInfo.InvariantCulture));

            // For example, a Location of "C:\temp\abc\model.dat" gives a filename of "model.dat".
            string file = DataModelHelper.GetProperty<string>(context, File, "Location");
            string filename = Path.GetFileName(file);

            xmlElement.SetAttribute("Location", filename);
            xmlElement.SetAttribute("Description", Description);
            xmlElement.SetAttribute("Identifier", FileIdentifier);

            // The file should be out of the project at this point. This means, the user should only see the filename.
            // However, for transparency reasons during debugging it would be better to serialize the temp folder location.
            xmlElement.SetAttribute("RelativePath", Path.Combine(Path.GetFileName(Path.GetDirectoryName(file)), filename));
        }

        #endregion IWrite Members

        #region IDeletable Members

        void IDeletable.Delete()
        {
            // Unlike Reset, this leaves File and the descriptive fields untouched and only removes
            // the registration.
            ExternalModelFileCommandHelper.UnregisterFile(File, GetDataReference().Container);
        }

        #endregion IDeletable Members

        #region ICleanable Members

        void ICleanable.Clean()
        {
        }

        #endregion

        #region IDuplicate

        /// <summary>
        /// Duplicates the supporting file data
        /// </summary>
        /// <param name="args">DuplicateArgs</param>
        /// <returns>Duplicated supporting file data</returns>
        object IDuplicate.DuplicateObject(DuplicateArgs args)
        {
            ExternalModelSupportingFileData duplicateData;
            // The container is resolved with the external-load key. The `as` cast yields null if
            // the object found is not a DataObjectContainer.
            DataObjectContainer dataObjectContainer = args.Context.Project.GetContainerObject(args.ContainerReferenceDestination, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            // Only the construction of the copy happens under the destination container's write
            // lock. The lock is released before the file commands below run.
            using (((IWriteLockContainer)args.Context).ContainerWriteLock(args.ContainerReferenceDestination))
            {
                duplicateData = new ExternalModelSupportingFileData(Type, dataObjectContainer);
            }
            string file = DataModelHelper.GetProperty<string>(args.Context, File, "Location");
            // With no Location, the copy keeps a null File and only the descriptive fields are
            // carried over.
            if (!string.IsNullOrEmpty(file))
            {
                //Duplicate the file itself so that the duplicated load has its own file.
                DataReference fileType = GetFileTypeOfFileQuery.InvokeAndWait(args.Context, file);
                // The copy is registered with the same path and the file type looked up for that
                // path.
                DataReference newFile = RegisterFileCommand.InvokeAndWait(args.Context, file, null, fileType);
                duplicateData.File = newFile;
                // This association is what a later Reset or Delete on the copy will unregister.
                AssociateFileWithContainerCommand.InvokeAndWait(args.Context, newFile, args.ContainerReferenceDestination);
            }
            duplicateData.Description = Description;
            duplicateData.FileIdentifier = FileIdentifier;
            duplicateData.FileType = FileType;
            return duplicateData;
        }

        #endregion //IDuplicate

    }
}
