/*
 * Holds a list of references to ExternalLoadFileData objects and drives their lifecycle. Reset,
 * delete, clean and duplicate each bind every reference in FilesData through the project and
 * forward the call to the bound file data. References that no longer bind are skipped. Reset and
 * delete also remove each child from this object's container under a container write lock.
 * WriteData emits a FilesData XML element with one FileData child per file whose format type and
 * material field data match the write arguments, plus a Count attribute.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// A data entity to represent External Load Data.
    /// </summary>
    [DataEntity("ExternalLoadData", Exposure = ExposureLevel.None)]
    public sealed class ExternalLoadData :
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
        public const string Type = "ExternalLoadData";

        /// <summary>
        /// The reference to the file data entity containing the complete data.
        /// </summary>
        [Spec(Label = "FilesData", Exposure = ExposureLevel.None)]
        public List<DataReference> FilesData;

        /// <summary>
        /// Version number of the property object.
        /// </summary>
        public int CurrentVersion = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalLoadData"/> class.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container object that holds this data object.</param>
        public ExternalLoadData(string name, DataObjectContainer container)
        : base(name, container)
        {
        }

        /// <inheritdoc/>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Saves the version alongside the base data so that ProcessAugmentedPersistedData can
            // read it back under the same key.
            dataPairs.Add("CurrentVersion", CurrentVersion);
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <inheritdoc/>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Reads the key written by AugmentPersistedData; the cast assumes the stored object is
            // a boxed int.
            CurrentVersion = (int)dataPairs["CurrentVersion"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        #region IResettable Members

        /// <inheritdoc/>
        void IResettable.Reset()
        {
            // Each referenced file data is reset before it is removed, so it can cascade the reset
            // to its own property and output first.
            foreach (var fileDataReference in FilesData)
            {
                var fileData = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileData>(fileDataReference);

                if (fileData != null)
                {
                    // The interface-typed variable is needed to call the explicitly implemented
                    // Reset on the bound object.
                    IResettable replacePFileData = fileData;
                    replacePFileData.Reset();
                    // The container write lock is taken separately for each file data object as it
                    // is removed.
                    using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
                    {
                        Container.DeleteDataObject(fileData);
                    }
                }
            }

            // The list is emptied after the loop, so references that did not bind are dropped as
            // well.
            FilesData.Clear();
        }

        #endregion

        #region IDeletable Members

        /// <inheritdoc/>
        void IDeletable.Delete()
        {
            // The write context is taken once and reused for every lock in the loop.
            var context = CurrentContext.AsWriteContext;
            foreach (var fileData in FilesData)
            {
                var externalLoadFileData = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileData>(fileData);

                if (externalLoadFileData != null)
                {
                    // The interface-typed variable is needed to call the explicitly implemented
                    // Delete, which cascades before the object leaves the container.
                    IDeletable replacePFileData = externalLoadFileData;
                    replacePFileData.Delete();
                    using (context.ContainerWriteLock(Container.ContainerReference))
                    {
                        Container.DeleteDataObject(externalLoadFileData);
                    }
                }
            }
        }

        #endregion

        #region IDuplicate Members

        /// <inheritdoc/>
        object IDuplicate.DuplicateObject(DuplicateArgs args)
        {
            ExternalLoadData externalLoadData;
            // The copy is created in the destination container, looked up with the add-in key, and
            // constructed under that container's write lock.
            DataObjectContainer container = args.Context.Project
                                                        .GetContainerObject(args.ContainerReferenceDestination,
                                                                            ExternalLoadConstants.MagicKey)
                                            as DataObjectContainer;
            using (args.Context.ContainerWriteLock(args.ContainerReferenceDestination))
            {
                externalLoadData = new ExternalLoadData(ExternalLoadData.Type, container);
            }

            // Each child file data duplicates itself with the same args, and the copy's reference
            // is added, so the new list points at new objects rather than the originals. Unbound
            // references and failed duplicates are skipped, so the copy may hold fewer entries
            // than the source.
            foreach (var fileDataReference in FilesData)
            {
                var fileData = args.Context.Project.Bind<ExternalLoadFileData>(fileDataReference);
                if (fileData == null)
                    continue;
                IDuplicate duplicate = fileData;
                var newFileData = duplicate.DuplicateObject(args) as ExternalLoadFileData;
                if (newFileData != null)
                {
                    externalLoadData.FilesData.Add(newFileData.GetDataReference());
                }
            }

            return externalLoadData;
        }

        #endregion

        #region IWrite Members

        /// <inheritdoc/>
        void IWrite.WriteData(WriteDataArgs args)
        {
            XmlElement xmlElement = args.Element;
            var context = args.Context;

            xmlElement.SetAttribute("CurrentVersion", this.CurrentVersion.ToString(CultureInfo.InvariantCulture));

            // The version attribute is set before this check, so an element with no owner document
            // still receives it.
            var xmlDocument = xmlElement.OwnerDocument;
            if(xmlDocument == null)
                return;

            // The FilesData element is appended before its children are known; its Count attribute
            // is filled in after the loop.
            XmlElement filesDataXmlElement = xmlDocument.CreateElement("FilesData");
            xmlElement.AppendChild(filesDataXmlElement);

            int count = 0;
            foreach (DataReference externalFileDataReference in this.FilesData)
            {
                ExternalLoadFileData externalLoadFileData = context.Project.Bind<ExternalLoadFileData>(externalFileDataReference);
                if (externalLoadFileData == null)
                    continue;

                // The file's property supplies the format type and material field data used by the
                // filter below.
                ExternalLoadFileDataProperty externalLoadFileDataProperty =
                    context.Project.Bind<ExternalLoadFileDataProperty>(externalLoadFileData.FileDataProperty);

                // Only files whose property has one of the requested format types and the same
                // material field data value are written. For example, with three files of which
                // two match, two FileData children are appended and Count becomes 2.
                if (args.FormatTypes.Contains(externalLoadFileDataProperty.FormatType) &&
                    args.MaterialFieldData == externalLoadFileDataProperty.MaterialFieldData)
                {
                    XmlElement externalFileDataXmlElement = xmlDocument.CreateElement("FileData");
                    filesDataXmlElement.AppendChild(externalFileDataXmlElement);

                    // Each child gets its own args wrapping its FileData element, reusing the
                    // context and the format types.
                    var externalFileWriteDataArgs = new WriteDataArgs(externalFileDataXmlElement, context, args.FormatTypes, false);

                    IWrite replaceExternalLoadFileData = externalLoadFileData;
                    replaceExternalLoadFileData.WriteData(externalFileWriteDataArgs);

                    count++;
                }
            }

            // Count records the written children, not the length of FilesData.
            filesDataXmlElement.SetAttribute("Count", count.ToString(CultureInfo.InvariantCulture));
        }

        #endregion
        
        #region ICleanable Members

        /// <inheritdoc/>
        void ICleanable.Clean()
        {
            // Clean cascades to each bound file data but, unlike Reset, keeps the list and leaves
            // the objects in the container.
            foreach (var fileDataReference in FilesData)
            {
                var fileData = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileData>(fileDataReference);
                if (fileData != null)
                {
                    ICleanable replaceFileData = fileData;
                    replaceFileData.Clean();
                }
            }
        }

        #endregion
    }
}
