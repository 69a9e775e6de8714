#region Using Directives

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.ExternalModel.Core.DataModel.DataObjects;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

#endregion // Using Directives

namespace Melmedex.ExternalModel.Core.DataModel
{
    /// <summary>
    /// File data property.
    /// </summary>
    [DataEntity("ExternalModelFileDataProperty", Exposure = ExposureLevel.User)]
    public sealed class ExternalModelFileDataProperty : DataObject, IResettable, IDeletable, ICleanable, IDuplicate, IWrite
    {
        #region Public Constants

        /// <summary>
        /// Type name.
        /// </summary>
        public const string Type = "ExternalModelFileDataProperty";

        #endregion // Public Constants

        #region Public Beta Variables

        /// <summary>
        /// File unique identifier
        /// </summary>
        [Spec(Label = "FileIdentifier", Default = "", Exposure = ExposureLevel.User)]
        public string FileIdentifier;

        /// <summary>
        /// Type of analysis application.
        /// </summary>
        [Spec(Label = "ApplicationSource", Default = "", Exposure = ExposureLevel.Hidden)]
        public string ApplicationSource;

        /// <summary>
        /// Length unit.
        /// </summary>
        [Spec(Label = "LengthUnit", Default = "", Exposure = ExposureLevel.Hidden)]
        public string LengthUnit;

        /// <summary>
        /// UnitSystem.
        /// </summary>
        [Spec(Label = "UnitSystem", Default = "", Exposure = ExposureLevel.User)]
        public string UnitSystem;

        /// <summary>
        /// Location X coordinate of the CDB origin.
        /// </summary>
        [Spec(Label = "OriginX", Default = 0.0, Exposure = ExposureLevel.User)]
        public double OriginX;

        /// <summary>
        /// Location Y coordinate of the CDB origin.
        /// </summary>
        [Spec(Label = "OriginY", Default = 0.0, Exposure = ExposureLevel.User)]
        public double OriginY;

        /// <summary>
        /// Location Z coordinate of the CDB origin.
        /// </summary>
        [Spec(Label = "OriginZ", Default = 0.0, Exposure = ExposureLevel.User)]
        public double OriginZ;

        /// <summary>
        /// OriginX's Unit
        /// </summary>
        [Spec(Label = "OriginXUnit", Default = "", Exposure = ExposureLevel.User)]
        public string OriginXUnit;

        /// <summary>
        /// OriginY's Unit
        /// </summary>
        [Spec(Label = "OriginYUnit", Default = "", Exposure = ExposureLevel.User)]
        public string OriginYUnit;

        /// <summary>
        /// OriginZ's Unit
        /// </summary>
        [Spec(Label = "OriginZUnit", Default = "", Exposure = ExposureLevel.User)]
        public string OriginZUnit;

        /// <summary>
        /// Rotation angle in degrees around Z for the CDB imported data.
        /// </summary>
        [Spec(Label = "ThetaXY", Default = 0.0, Exposure = ExposureLevel.User)]
        public double ThetaXY;

        /// <summary>
        /// Rotation angle in degrees around X for the CDB imported data.
        /// </summary>
        [Spec(Label = "ThetaYZ", Default = 0.0, Exposure = ExposureLevel.User)]
        public double ThetaYZ;

        /// <summary>
        /// Rotation angle in degrees around Y for the CDB imported data.
        /// </summary>
        [Spec(Label = "ThetaZX", Default = 0.0, Exposure = ExposureLevel.User)]
        public double ThetaZX;

        /// <summary>
        /// ThetaXY's unit
        /// </summary>
        [Spec(Label = "ThetaXYUnit", Default = "", Exposure = ExposureLevel.User)]
        public string ThetaXYUnit;

        /// <summary>
        /// ThetaYZ's unit
        /// </summary>
        [Spec(Label = "ThetaYZUnit", Default = "", Exposure = ExposureLevel.User)]
        public string ThetaYZUnit;

        /// <summary>
        /// ThetaZX's unit
        /// </summary>
        [Spec(Label = "ThetaZXUnit", Default = "", Exposure = ExposureLevel.User)]
        public string ThetaZXUnit;

        /// <summary>
        /// The number of copies to be generated on CDB processing.
        /// </summary>
        [Spec(Label = "NumberOfCopies", Default = 0, Exposure = ExposureLevel.User)]
        public int NumberOfCopies;

        /// <summary>
        /// Indicates if the original CDB data will be transformed.
        /// </summary>
        [Spec(Label = "TransformOriginal", Default = false, Exposure = ExposureLevel.User)]
        public bool TransformOriginal;

        /// <summary>
        /// Define how node and element IDs should be assigned when multiple files of the same kind with possibly
        /// overlapping node and element IDs are imported into the same analysis.
        /// </summary>
        [Spec(Label = "Node and Element Renumbering Method", Default = NodeAndElementRenumberingMethodType.Automatic, OptionLabels = new[] { "Automatic", "Offset" }, Exposure = ExposureLevel.User)]
        public NodeAndElementRenumberingMethodType NodeAndElementRenumberingMethod;

        /// <summary>
        /// Provides an offset value added to the node IDs of this file in order to avoid conflicts with other imported files.
        /// </summary>
        [Spec(Label = "Node Offset", Default = 0, Min = 0, Exposure = ExposureLevel.User)]
        public int NodeOffset;

        /// <summary>
        /// Provides an offset value added to the element IDs of this file in order to avoid conflicts with other imported files.
        /// </summary>
        [Spec(Label = "Element Offset", Default = 0, Min = 0, Exposure = ExposureLevel.User)]
        public int ElementOffset;

        /// <summary>
        /// Determines if nodal components should be processed or not.
        /// </summary>
        [Spec(Label = "Process Nodal Components", Default = true, Exposure = ExposureLevel.User)]
        public bool ProcessNodalComponents;

        /// <summary>
        /// Nodal key to be processed
        /// </summary>
        [Spec(Label = "Nodal Component Key", Default = "", Exposure = ExposureLevel.User)]
        public string NodalComponentKey;

        /// <summary>
        /// Determines if element components should be processed or not.
        /// </summary>
        [Spec(Label = "Process Element Components", Default = true, Exposure = ExposureLevel.User)]
        public bool ProcessElementComponents;

        /// <summary>
        /// Element key to be processed
        /// </summary>
        [Spec(Label = "Element component key", Default = "", Exposure = ExposureLevel.User)]
        public string ElementComponentKey;

        /// <summary>
        /// Determines if face components should be processed or not.
        /// </summary>
        [Spec(Label = "Process Face Components", Default = true, Exposure = ExposureLevel.User)]
        public bool ProcessFaceComponents;

        /// <summary>
        /// Face key to be processed
        /// </summary>
        [Spec(Label = "Face component key", Default = "", Exposure = ExposureLevel.User)]
        public string FaceComponentKey;

        /// <summary>
        /// Determines if Model data (node, CE, element, etc) will be processed or not.
        /// </summary>
        [Spec(Label = "Process Model Data", Default = true, Exposure = ExposureLevel.User, DeprecatedAlias = "ProcessCoordinateSystems")]
        public bool ProcessModelData;

        /// <summary>
        /// Determines if the flag should be used to also create all mesh200 elements.
        /// </summary>
        [Spec(Label = "Process Mesh200 Elements", Default = false, Exposure = ExposureLevel.User)]
        public bool ProcessMesh200FromCdb;

        /// <summary>
        /// Collection of supporting files.
        /// </summary>
        [Spec(Label = "SupportingFiles", Default = "", Exposure = ExposureLevel.User)]
        public List<DataReference> SupportingFiles;

        /// <summary>
        /// Unique identifier to associate DataOutput to DataProperty
        /// </summary>
        [Spec(Exposure = ExposureLevel.Hidden, IsPersistent = true)]
        public string FilePersistanceId;

        #endregion // Public Beta Variables

        #region Public Current variables

        /// <summary>
        /// Current version of this data object.
        /// </summary>
        public int CurrentVersion = 4;

        #endregion Public Current variables

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="name"> The unique name of the data object. </param>
        /// <param name="container"> The container of the data object. </param>
        public ExternalModelFileDataProperty(string name, DataObjectContainer container)
            : base(name, container)
        {
            // Every new instance, including one made by duplication, starts with its own
            // FilePersistanceId. CopyFileDataProperties then replaces it with another fresh one.
            GenerateAndAssignNewId();
        }

        #endregion // Constructor

        #region Public Methods

        /// <summary>
        /// Generates new id for file and updates it.
        /// </summary>
        public void GenerateAndAssignNewId()
        {
            this.FilePersistanceId = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The version number is persisted so that ProcessAugmentedPersistedData can migrate
        /// objects saved in older layouts.
        /// </summary>
        public override void AugmentPersistedData(System.Collections.Generic.IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            dataPairs.Add("CurrentVersion", CurrentVersion);

            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Objects saved at version 2 or below kept this identifier under the key "Id". It is
            // moved into FilePersistanceId here, with an empty string when the key is absent.
            // Newer objects rely on the persisted FilePersistanceId field instead.
            int versionNumber = (int)dataPairs["CurrentVersion"];

            if (versionNumber <= 2)
            {
                this.FilePersistanceId = DataModelHelper.ResumeProperty<string>((IDictionary<string, object>)dataPairs, "Id", String.Empty);
            }

            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        #endregion // Public Methods

        #region Explicit Interface Methods

        /// <summary>
        /// Resets this object.
        /// </summary>
        void IResettable.Reset()
        {
            // Each supporting file object is reset and then removed from the container. References
            // that no longer bind are skipped, and the whole list is cleared at the end.
            foreach (DataReference dataRef in this.SupportingFiles)
            {
                ExternalModelSupportingFileData supportingFileDataObject = ((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<ExternalModelSupportingFileData>(dataRef);

                if (supportingFileDataObject != null)
                {
                    IResettable resettable = (supportingFileDataObject);
                    resettable.Reset();
                    #region IFullContext

                    using (((IWriteLockContainer)CurrentContext.AsWriteContext).ContainerWriteLock(Container.ContainerReference))
                    #endregion
                    {
                        Container.DeleteDataObject(supportingFileDataObject);
                    }
                }
            }

            // These values match the Spec defaults, so after a reset the object looks like a newly
            // created one. FilePersistanceId is kept, so links to this property still resolve.
            ApplicationSource = string.Empty;
            LengthUnit = string.Empty;
            UnitSystem = string.Empty;
            OriginX = 0.0;
            OriginY = 0.0;
            OriginZ = 0.0;
            OriginXUnit = string.Empty;
            OriginYUnit = string.Empty;
            OriginZUnit = string.Empty;
            ThetaXY = 0.0;
            ThetaYZ = 0.0;
            ThetaZX = 0.0;
            ThetaXYUnit = string.Empty;
            ThetaYZUnit = string.Empty;
            ThetaZXUnit = string.Empty;
            NumberOfCopies = 0;
            TransformOriginal = false;
            NodeAndElementRenumberingMethod = NodeAndElementRenumberingMethodType.Automatic;
            NodeOffset = 0;
            ElementOffset = 0;
            FileIdentifier = string.Empty;
            ProcessModelData = true;
            ProcessNodalComponents = true;
            NodalComponentKey = string.Empty;
            ProcessElementComponents = true;
            ElementComponentKey = string.Empty;
            ProcessFaceComponents = true;
            FaceComponentKey = string.Empty;
            ProcessMesh200FromCdb = false;
            // Cleared after the loop, because the loop enumerates this same list and changing it
            // inside the loop would throw.
            SupportingFiles.Clear();
        }

        /// <summary>
        /// Deletes this object.
        /// </summary>
        void IDeletable.Delete()
        {
            IFullContext context = CurrentContext.AsWriteContext;

            // Only the supporting file objects are deleted here. The list and this object's own
            // removal from the container are left to the caller, as
            // ExternalModelFileDataOutput.Delete shows.
            foreach (DataReference dataRef in this.SupportingFiles)
            {
                ExternalModelSupportingFileData supportingFileDataObject = ((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<ExternalModelSupportingFileData>(dataRef);
                if (supportingFileDataObject != null)
                {
                    IDeletable deletable = (supportingFileDataObject);
                    deletable.Delete();
                    #region IFullContext

                    using (((IWriteLockContainer)context).ContainerWriteLock(Container.ContainerReference))
                    #endregion
                    {
                        Container.DeleteDataObject(supportingFileDataObject);
                    }
                }
            }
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
            var dataObject = dataModelProject.GetContainerObject(args.ContainerReferenceDestination, ExternalLoadConstants.MagicKey);
            DataObjectContainer destinationContainer = (dataObject) as DataObjectContainer;
            ExternalModelFileDataProperty objectCopy;

            using (((IWriteLockContainer)context).ContainerWriteLock(args.ContainerReferenceDestination))
            {
                objectCopy = new ExternalModelFileDataProperty(Type, destinationContainer);
            }

            CopyFileDataProperties(this, objectCopy);

            // Each supporting file is duplicated with the same args, so the clones land in the
            // destination container. The copy's list holds only the clones, never the source
            // references.
            foreach (DataReference dataRef in this.SupportingFiles)
            {
                ExternalModelSupportingFileData supportingFileDataObject = args.Context.Project.Bind<ExternalModelSupportingFileData>(dataRef);
                if (supportingFileDataObject == null)
                {
                    continue;
                }
                IDuplicate duplicateObj = (IDuplicate)supportingFileDataObject;
                ExternalModelSupportingFileData clonedsupportingFileDataObject = duplicateObj.DuplicateObject(args) as ExternalModelSupportingFileData;
                if (clonedsupportingFileDataObject != null)
                {
                    //Update the supporting file list, pointing to the cloned supporting file
                    objectCopy.SupportingFiles.Add(clonedsupportingFileDataObject.GetDataReference());
                }
            }

            return objectCopy;
        }

        /// <summary>
        /// Copies file data properties.
        /// </summary>
        /// <param name="fileDataPropertySource">An <see cref="ExternalModelFileDataProperty"/> object that is to be copied from.</param>
        /// <param name="fileDataPropertyDest">An <see cref="ExternalModelFileDataProperty"/> object that is to be copied to.</param>
        public static void CopyFileDataProperties(ExternalModelFileDataProperty fileDataPropertySource, ExternalModelFileDataProperty fileDataPropertyDest)
        {
            // The copy always gets a fresh FilePersistanceId rather than the source's, so two
            // properties never share one. The collections and CurrentVersion are not copied here,
            // and the supporting files are handled by DuplicateObject.
            fileDataPropertyDest.FilePersistanceId = Guid.NewGuid().ToString();
            fileDataPropertyDest.ApplicationSource = fileDataPropertySource.ApplicationSource;
            fileDataPropertyDest.LengthUnit = fileDataPropertySource.LengthUnit;
            fileDataPropertyDest.UnitSystem = fileDataPropertySource.UnitSystem;
            fileDataPropertyDest.FileIdentifier = fileDataPropertySource.FileIdentifier;
            fileDataPropertyDest.OriginX = fileDataPropertySource.OriginX;
            fileDataPropertyDest.OriginY = fileDataPropertySource.OriginY;
            fileDataPropertyDest.OriginZ = fileDataPropertySource.OriginZ;
            fileDataPropertyDest.OriginXUnit = fileDataPropertySource.OriginXUnit;
            fileDataPropertyDest.OriginYUnit = fileDataPropertySource.OriginYUnit;
            fileDataPropertyDest.OriginZUnit = fileDataPropertySource.OriginZUnit;
            fileDataPropertyDest.ThetaXY = fileDataPropertySource.ThetaXY;
            fileDataPropertyDest.ThetaYZ = fileDataPropertySource.ThetaYZ;
            fileDataPropertyDest.ThetaZX = fileDataPropertySource.ThetaZX;
            fileDataPropertyDest.ThetaXYUnit = fileDataPropertySource.ThetaXYUnit;
            fileDataPropertyDest.ThetaYZUnit = fileDataPropertySource.ThetaYZUnit;
            fileDataPropertyDest.ThetaZXUnit = fileDataPropertySource.ThetaZXUnit;
            fileDataPropertyDest.NumberOfCopies = fileDataPropertySource.NumberOfCopies;
            fileDataPropertyDest.TransformOriginal = fileDataPropertySource.TransformOriginal;
            fileDataPropertyDest.NodeAndElementRenumberingMethod = fileDataPropertySource.NodeAndElementRenumberingMethod;
            fileDataPropertyDest.NodeOffset = fileDataPropertySource.NodeOffset;
            fileDataPropertyDest.ElementOffset = fileDataPropertySource.ElementOffset;
            fileDataPropertyDest.ProcessModelData = fileDataPropertySource.ProcessModelData;
            fileDataPropertyDest.ProcessNodalComponents = fileDataPropertySource.ProcessNodalComponents;
            fileDataPropertyDest.NodalComponentKey = fileDataPropertySource.NodalComponentKey;
            fileDataPropertyDest.ProcessElementComponents = fileDataPropertySource.ProcessElementComponents;
            fileDataPropertyDest.ElementComponentKey = fileDataPropertySource.ElementComponentKey;
            fileDataPropertyDest.ProcessFaceComponents = fileDataPropertySource.ProcessFaceComponents;
            fileDataPropertyDest.FaceComponentKey = fileDataPropertySource.FaceComponentKey;
            fileDataPropertyDest.ProcessMesh200FromCdb = fileDataPropertySource.ProcessMesh200FromCdb;
        }

        void IWrite.WriteData(WriteDataArgs args)
        {
            XmlElement element = args.Element;

            #region Attributes

            // Numbers and booleans use the invariant culture so that the XML reads the same on any
            // machine locale, for example 1.5 rather than 1,5.
            element.SetAttribute("CurrentVersion", CurrentVersion.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("Id", FilePersistanceId);
            element.SetAttribute("FileIdentifier", FileIdentifier);
            element.SetAttribute("ApplicationSource", ApplicationSource);
            element.SetAttribute("LengthUnit", LengthUnit);
            element.SetAttribute("UnitSystem", UnitSystem);
            element.SetAttribute("ProcessNodalComponents", ProcessNodalComponents.ToString(CultureInfo.InvariantCulture));

            // Both branches write the key unchanged. In the empty case an empty attribute is
            // written, and a null key would throw in ToString.
            if (String.IsNullOrEmpty(NodalComponentKey))
            {
                element.SetAttribute("NodalComponentKey", NodalComponentKey.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                element.SetAttribute("NodalComponentKey", NodalComponentKey);
            }

            element.SetAttribute("ProcessElementComponents", ProcessElementComponents.ToString(CultureInfo.InvariantCulture));

            if (String.IsNullOrEmpty(ElementComponentKey))
            {
                element.SetAttribute("ElementComponentKey", ElementComponentKey.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                element.SetAttribute("ElementComponentKey", ElementComponentKey);
            }

            element.SetAttribute("ProcessFaceComponents", ProcessFaceComponents.ToString(CultureInfo.InvariantCulture));
            if (String.IsNullOrEmpty(FaceComponentKey))
            {
                element.SetAttribute("FaceComponentKey", FaceComponentKey.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                element.SetAttribute("FaceComponentKey", FaceComponentKey);
            }

            element.SetAttribute("ProcessModelData", ProcessModelData.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("ProcessMesh200FromCdb", ProcessMesh200FromCdb.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("NumberOfCopies", NumberOfCopies.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("TransformOriginal", TransformOriginal.ToString(CultureInfo.InvariantCulture));
            // The enum is written by its name, such as Automatic or Offset, rather than its
            // numeric value.
            element.SetAttribute("NodeAndElementRenumberingMethod", NodeAndElementRenumberingMethod.ToString());
            element.SetAttribute("NodeOffset", NodeOffset.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("ElementOffset", ElementOffset.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("OriginX", OriginX.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("OriginXUnit", OriginXUnit);
            element.SetAttribute("OriginY", OriginY.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("OriginYUnit", OriginYUnit);
            element.SetAttribute("OriginZ", OriginZ.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("OriginZUnit", OriginZUnit);
            element.SetAttribute("ThetaXY", ThetaXY.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("ThetaXYUnit", ThetaXYUnit);
            element.SetAttribute("ThetaYZ", ThetaYZ.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("ThetaYZUnit", ThetaYZUnit);
            element.SetAttribute("ThetaZX", ThetaZX.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("ThetaZXUnit", ThetaZXUnit);
            #endregion

            // Without an owner document no child elements can be created, so only the attributes
            // are written.
            var dataDocument = element.OwnerDocument;
            if (dataDocument == null)
            {
                return;
            }

            #region Support files

            IFullContext context = args.Context;

            XmlElement supportFilesElement = dataDocument.CreateElement("SupportFiles");

            element.AppendChild(supportFilesElement);

            int numFiles = this.SupportingFiles.Count;
            // Count is always the full list length, but SupportFile children are written only when
            // ApplicationSource is the Abaqus source. For other sources Count can be above zero
            // with no children.
            supportFilesElement.SetAttribute("Count", numFiles.ToString(CultureInfo.InvariantCulture));

            if (this.SupportingFiles.Count > 0)
            {
                if (ApplicationSource == ExternalLoadConstants.ApplicationSourceAbaqus)
                {
                    foreach (DataReference dataRef in this.SupportingFiles)
                    {
                        XmlElement supportFileElement = dataDocument.CreateElement("SupportFile");
                        supportFilesElement.AppendChild(supportFileElement);

                        ExternalModelSupportingFileData supportingFileDataObj = context.Project.Bind<ExternalModelSupportingFileData>(dataRef);
                        // Each supporting file writes itself into its own SupportFile element,
                        // created and appended just above.
                        WriteDataArgs writeDataArgs = new WriteDataArgs(supportFileElement, context, null, false);

                        IWrite writeObjectData = (IWrite)supportingFileDataObj;
                        writeObjectData.WriteData(writeDataArgs);
                    }
                }
            }

            #endregion Support files
        }

        /// <summary>
        /// Cleans this object to a stable state.
        /// </summary>
        void ICleanable.Clean()
        {
        }

        #endregion // Explicit Interface Methods
    }
}
