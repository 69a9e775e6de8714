/*
 * Hidden data entity that describes one supporting file of an external load: a registered file
 * reference, an identifier, a format type, a description and a persisted version number. It takes
 * part in the framework lifecycle through its interfaces. Delete and reset unregister the file,
 * and reset also restores the spec defaults. Writing emits the version, the file name, the
 * description and the identifier as XML attributes. Duplication builds a new instance in the
 * destination container, registers the file again from its location and associates it with that
 * container. Clean leaves the object unchanged.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.ExternalLoad.Common.DataModel;
using System.Collections.Generic;
using Melmedex.Utilities.Collections;
using System.Xml;
using System;
using System.Globalization;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.FileManagement.Commands;
using System.IO;

namespace Melmedex.ExternalLoad.Core.DataModel.DataObjects
{
    /// <summary>
    /// ExternalLoadSupportingFileData.
    /// </summary>
    [DataEntity(Type, Exposure = ExposureLevel.Hidden)]
    public sealed class ExternalLoadSupportingFileData : DataObject, IResettable, IDeletable, IWrite, IDuplicate, ICleanable
    {
        /// <summary>
        /// The type
        /// </summary>
        public const string Type = "ExternalLoadSupportingFileData";

        /// <summary>
        /// The file
        /// </summary>
        [DesignPointFile(DesignPointMap = true)]
        [Spec(Label = "File", Default = null, Exposure = ExposureLevel.Hidden)]
        public DataReference File;

        /// <summary>
        /// Name of the file Identifier
        /// </summary>
        [Spec(Label = "FileIdentifier", Default = null, Exposure = ExposureLevel.Hidden)]
        public string FileIdentifier;

        /// <summary>
        /// The type of the file
        /// </summary>
        [Spec(Label = "Type", Default = SupportFileFormatType.Info, Exposure = ExposureLevel.Hidden)]
        public SupportFileFormatType FileType;

        /// <summary>
        /// The description
        /// </summary>
        [Spec(Label = "Description", Default = null, Exposure = ExposureLevel.Hidden)]
        public string Description;

        /// <summary>
        /// Current version
        /// </summary>
        public int CurrentVersion = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalLoadSupportingFileData" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="container">The container.</param>
        public ExternalLoadSupportingFileData(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>
        /// Augments the persisted data.
        /// </summary>
        /// <param name="dataPairs">The data pairs.</param>
        /// <param name="context">The context.</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // CurrentVersion is saved under its own key next to the base data.
            // ProcessAugmentedPersistedData reads it back with the same key.
            dataPairs.Add("CurrentVersion", CurrentVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Processes the augmented persisted data.
        /// </summary>
        /// <param name="dataPairs">The data pairs.</param>
        /// <param name="context">The context.</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The unboxing cast needs the stored value to be exactly an int. A missing key throws
            // KeyNotFoundException.
            CurrentVersion = (int)dataPairs["CurrentVersion"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        void IDeletable.Delete()
        {
            // The file is unregistered from this object's own container. The File field itself
            // keeps its reference.
            FileCommandHelper.UnregisterFile(File, GetDataReference().Container);
        }

        void IResettable.Reset() 
        {
            // These values match the Spec defaults of the fields.
            FileType = SupportFileFormatType.Info;
            Description = null;
            FileIdentifier = null;
            // The file is unregistered before File is cleared, because the unregister call needs
            // the reference.
            FileCommandHelper.UnregisterFile(File, GetDataReference().Container);
            File = null;
        }

        void IWrite.WriteData(WriteDataArgs args)
        {
            XmlElement xmlElement = args.Element;
            IFullContext fullContext = args.Context;
            
            // The invariant culture makes the number formatting independent of the machine locale,
            // so version 1 is written as "1".
            xmlElement.SetAttribute("CurrentVersion", CurrentVersion.ToString(CultureInfo.InvariantCulture));
            var location = DataModelHelper.GetProperty<string>(fullContext, File, ExternalLoadConstants.P_LOCATION);
            // Only the file name goes into the XML, not the full path. A location of
            // "C:\data\a.txt" is written as "a.txt".
            string name = Path.GetFileName(location);
            xmlElement.SetAttribute("Location", name);
            xmlElement.SetAttribute("Description", Description);
            xmlElement.SetAttribute("Identifier", FileIdentifier);
        }

        /// <summary>
        /// Cleaning leaves every field unchanged.
        /// </summary>
        void ICleanable.Clean()
        {
        }

        object IDuplicate.DuplicateObject(DuplicateArgs args)
        {
            ExternalLoadSupportingFileData newSupportFileData;
            // The copy is created in the destination container, under that container's write lock.
            // It takes the Type constant as its name rather than this object's name.
            DataObjectContainer parentContainer = args.Context.Project.GetContainerObject(args.ContainerReferenceDestination, ExternalLoadConstants.MagicKey) as DataObjectContainer;

            using (args.Context.ContainerWriteLock(args.ContainerReferenceDestination))
            {
                newSupportFileData = new ExternalLoadSupportingFileData(Type, parentContainer);
            }
      
            // The copy does not share this object's file reference. The file is registered again
            // from its location and associated with the destination container. An empty location
            // leaves the copy's File null.
            string filename = DataModelHelper.GetProperty<string>(args.Context, File, ExternalLoadConstants.P_LOCATION);

            if (!String.IsNullOrEmpty(filename))
            {
                var registeredFileType = GetFileTypeOfFileQuery.InvokeAndWait(args.Context, filename);
                var registeredFileReference = RegisterFileCommand.InvokeAndWait(args.Context, filename, registeredFileType: registeredFileType);
                newSupportFileData.File = registeredFileReference;
                AssociateFileWithContainerCommand.InvokeAndWait(args.Context, registeredFileReference, args.ContainerReferenceDestination);
            }

            // The plain fields are copied directly. CurrentVersion is not copied, so the copy
            // keeps its initial value of 1.
            newSupportFileData.Description = Description;
            newSupportFileData.FileIdentifier = FileIdentifier;
            newSupportFileData.FileType = FileType;
            return newSupportFileData;
        }
    }
}
