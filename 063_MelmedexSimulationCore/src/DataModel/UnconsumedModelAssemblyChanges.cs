using System;
using System.Diagnostics;
using System.Collections.Generic;



using Melviren.Simulation.RemoteItf;
using Melviren.ModelConverter.RemoteLib;
using Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Entity implementation
    /// </summary>
    [DataEntity("UnconsumedModelAssemblyChanges",
        ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationModel",
        Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
    public class UnconsumedModelAssemblyChanges : DataObject, IResettable
    {
        #region Data
        /// <summary>
        /// Describes if the model surface has displayed reuire update.
        /// </summary>
        [Spec(Label = "GeometryModified", Default = true, IsParameterizable = false, 
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public bool GeometryModified;

        /// <summary>
        /// Describes if the model mesh has displayed reuire update.
        /// </summary>
        [Spec(Label = "MeshModified", Default = true, IsParameterizable = false,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public bool MeshModified;

        /// <summary>
        /// Describes if the model DB has displayed reuire update.
        /// </summary>
        [Spec(Label = "DatabaseModified", Default = true, IsParameterizable = false,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public bool DatabaseModified;

        /// <summary>
        /// A dictionary of modified DM objects (those that need to be cleared from the prototype manager) 
        /// </summary>
        [Spec(Label = "DatabaseModifications", IsParameterizable = false,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public Dictionary<uint, Dictionary<uint, List<uint>>> ModifiedObjects;

        /// <summary>
        /// Dictionary of suppressed parts and the difference of each - for parts that suppressed or unsuppressed 
        /// an EVEN number of times the dictionary might have a difference of zero and will later be suppressed.
        /// </summary>
        [Spec(Label = "PartsSuppressed", IsParameterizable = false,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public Dictionary<uint, int> PartsSuppressed;

        #region ModelAssembly
        /// <summary> The number of copies defined by the user for the model-assembly process </summary>
        [Spec(Label = "Number of Copies", Min = 0, Default = 0,
            IsParameterizable = false, Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public int NumberOfCopies;

        /// <summary> The mesh renumbering options to use </summary>
        [Spec(Label = "Mesh Id Renumbering",
            Default = AddinMeshRenumberingType.RenumberMesh,
            IsParameterizable = false, Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public AddinMeshRenumberingType MeshIdRenumbering;

        /// <summary> The addition to the source node number to get the Target node number </summary>
        [Spec(Label = "Node Offset", Default = 0, IsParameterizable = false,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public int NodeOffset;

        /// <summary> The addition to the source element number to get the Target element number </summary>
        [Spec(Label = "Element Offset", Default = 0, IsParameterizable = false,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public int ElementOffset;

        /// <summary> How to transform the assemblies to their final positions </summary>
        [Spec(Label = "Rigid Transform", IsParameterizable = false, Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public RigidTransformOptionsForSimulation RigidTransform;
        #endregion

        #region Mesh Body Conversion

        /// <summary> 
        /// Output unit system  setting (for ACT support)
        /// </summary>
        [Spec(Label = "UnitSystem", Default = "",
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public String UnitSystem;

        /// <summary>
        /// Whether to Process the Nodal Components from the original mesh file.
        /// </summary>
        [Spec(Label = "Process Nodal Components", Default = true,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public bool ProcessNodalComponents;

        /// <summary>
        /// Key to process the node components.
        /// Used to process only the required node component to get to mesh200 attributes.
        /// Allows behavior to process other node components of meshes as well during upgrade.
        /// </summary>
        [Spec(Label = "Nodal Component Key", Default = "",
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public string NodalComponentKey;

        /// <summary>
        /// Whether to Process the Element Components from the original mesh file.
        /// </summary>
        [Spec(Label = "Process Element Components", Default = true,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public bool ProcessElementComponents;

        /// <summary>
        /// Key to process the element components.
        /// Used to process only the required element component to get mesh200 attributes.
        /// Allows behavior to process other element components of meshes as well during upgrade.
        /// </summary>
        [Spec(Label = "Element component key", Default = "",
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public string ElementComponentKey;

        /// <summary>
        /// Whether to Process the Face Components from the original mesh file.
        /// </summary>
        [Spec(Label = "Process Face Components", Default = true,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public bool ProcessFaceComponents;

        /// <summary>
        /// Key to process the face components.
        /// Used to process only the required face component to get mesh200 attributes.
        /// Allows behavior to process other face components of meshes as well during upgrade.
        /// </summary>
        [Spec(Label = "Face component key", Default = "",
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public string FaceComponentKey;

        /// <summary>
        /// Coordinate Systems Processing
        /// </summary>
        [Spec(Label = "Process Model Data", Default = true,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal, DeprecatedAlias = "ProcessCoordinateSystems")]
        public bool ProcessModelData;
        
        /// <summary>
        /// Mesh200 Processing
        /// </summary>
        [Spec(Label = "Process Mesh200 Elements", Default = false,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public bool ProcessMesh200FromCdb;
        
        /// <summary>
        /// Thickness Processing
        /// </summary>
        [Spec(Label = "Process Thickness Data", Default = true,
            Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public bool ProcessThicknessData;

        #endregion

        /// <summary>
        /// The Last Assembly version that has been conversed this used to control any changes in the model assembly.
        /// </summary>
        [Spec(Default = -1, IsParameterizable = false, Exposure = ExposureLevel.Hidden,
            Usage = SpecUsage.Internal)]
        public  int LastAssemblyVersion;

        /// <summary>
        /// Dictionary that holds the terminal criteria file names for each
        /// of the dynamic support object.
        /// </summary>
        [Spec(IsParameterizable = false, Exposure = ExposureLevel.Hidden,
            Usage = SpecUsage.Internal)]
        public Dictionary<string, string> SupportFiles;
        #endregion

        #region Internal
        /// <summary> The last options the syncer passed for the most recent conversion </summary>
        internal BaseModelAssemblyFile LastAssemblyOptions;

        /// <summary> The last options the syncer passed for the most recent conversion </summary>
        internal MeshFileOption LastConversionOptions;

        #endregion

        /// <summary>
        /// The last-options fields are runtime-only and start null; the persisted change tables are
        /// built by InitializeUnconsumedChanges.
        /// </summary>
        public UnconsumedModelAssemblyChanges(string name, DataObjectContainer container) : base(name, container)
        {
            LastAssemblyOptions = null;
            LastConversionOptions = null;

            // Pre-creates an empty entry for each supported class; the default branch of
            // AddModifiedObjects reads an empty entry as "reset all".
            this.InitializeUnconsumedChanges();
        }

        /// <summary>
        /// From model sync complete get a list of the dirty DM objects in the model
        /// save the DM object meta-info of all the dirty relevant ones - the syncer doesn't actually have any 
        /// persistance other than from the spec of this (so when we have a new model assembly, we can dump it here), 
        /// and we can use it later in the client process to skip files as needed
        /// </summary>
        public void AddModifiedObjects(
                        IEnumerable<uint> objectCLSIDs,
                        List<uint> objectIDs,
                        List<uint> propertyDISPIDs,
                        List<bool> objectSuppressed)
        {
            // A null class list means nothing to record; the other lists may be null and then read
            // as 0 or not suppressed.
            if (objectCLSIDs == null)
            {
                return;
            }

            // The index ties each class id to the same slot in objectIDs, propertyDISPIDs and
            // objectSuppressed, so those lists must be at least as long as objectCLSIDs when not
            // null.
            int index = -1;
            foreach (uint clsid in objectCLSIDs)
            {
                index++;

                // skipping empty slots
                if (clsid == 0)
                {
                    continue;
                }

                // A missing id list gives 0, which further down means "reset the whole class".
                uint id = (objectIDs == null) ? (uint)0 : objectIDs[index];
                uint dispid = (propertyDISPIDs == null) ? (uint)0 : propertyDISPIDs[index];

                // handle suppression control - if a body was suppressed an odd number of times, don't regenerate it
                if ((clsid == (uint)DSCLSID.DSC_BODY_TES_BODY) && (dispid == (uint)DSItfBodyTES.PID_BODYSUPPRESSED) && (id != 0))
                {
                    // The dictionary can be null after a reload, so it is created on first use.
                    if (PartsSuppressed == null)
                    {
                        PartsSuppressed = new Dictionary<uint, int>();
                    }

                    // A null suppression list counts every change as an unsuppress.
                    bool isSuppressed = (objectSuppressed != null) && (objectSuppressed[index] == true);

                    // Net count per body: +1 per suppress, -1 per unsuppress. Suppress then
                    // unsuppress gives 0 and the entry is removed; two suppresses give 2.
                    int diff = 0;
                    if (PartsSuppressed.TryGetValue(id, out diff) == true)
                    {
                        // suppressed and now its un-suppressed
                        if (isSuppressed == true)
                        {
                            diff++;
                        }
                        else
                        {
                            diff--;
                        }

                        // Removing zero entries keeps only bodies whose net suppression actually
                        // changed.
                        if (diff == 0)
                        {
                            PartsSuppressed.Remove(id);
                        }
                        else
                        {
                            PartsSuppressed[id] = diff;
                        }
                    }
                    else
                    {
                        if (isSuppressed == true)
                        {
                            diff++;
                        }
                        else
                        {
                            diff--;
                        }
                        PartsSuppressed.Add(id, diff);
                    }
                }

                // The suppression count above also runs for body classes, which then fall through
                // to the default branch like any other class.
                switch ((DSCLSID)clsid)
                {
                    // Modeling document changes make both geometry and mesh stale.
                    case DSCLSID.DSC_DOCUMENT_MODELING:
                    case DSCLSID.DSC_DOCUMENT_COLLECTION_MODELING_DOCUMENT:
                        this.GeometryModified = true;
                        this.MeshModified = true;
                        break;
                    case DSCLSID.DSC_DOCUMENT_COLLECTION_MESHING_DOCUMENT:
                        this.MeshModified = true;
                        break;
                    default:
                        {
                            // Any other class marks the database modified even when nothing new is
                            // added to the table below.
                            this.DatabaseModified = true;
                            Dictionary<uint, List<uint>> objClass;
                            // An unknown class is added the first time it is seen, so the table
                            // can grow beyond the pre-seeded list.
                            if (!this.ModifiedObjects.TryGetValue(clsid, out objClass))
                            {
                                objClass = new Dictionary<uint, List<uint>>();
                                this.ModifiedObjects.Add(clsid, objClass);
                            }
                            else if (objClass.Count == 0)
                            {
                                // already flagged as reset flaged for this class, nothing new to add
                                continue;
                            }

                            // id == 0 flags a reset all
                            if (id == 0)
                            {
                                // Clearing the class leaves an empty entry, which is the reset-all
                                // marker for later calls.
                                objClass.Clear();
                                continue;
                            }

                            List<uint> objProps;
                            if (!objClass.TryGetValue(id, out objProps))
                            {
                                objProps = new List<uint>();
                                objClass.Add(id, objProps);
                            }
                            else if (objProps.Count == 0)
                            {
                                // already flagged as reset flaged for this object, nothing new to add
                                continue;
                            }

                            // dispid == 0 flags a reset all
                            if (dispid == 0)
                            {
                                // Emptying the list records the whole object as reset.
                                objProps.Clear();
                                continue;
                            }

                            // The same dispid can be added more than once; the list is not
                            // de-duplicated.
                            objProps.Add(dispid);
                            break;
                        }
                }
            }
            return;
        }
        #region IResettable
        /// <summary>
        /// Reset all default parameters related to model assembly and meshing control page properties.
        /// </summary>
        public void Reset()
        {
            // Reset marks everything stale, the same as the spec defaults of true.
            GeometryModified = true;
            MeshModified = true;
            DatabaseModified = true;

            NumberOfCopies = 0;
            MeshIdRenumbering = AddinMeshRenumberingType.RenumberMesh;
            NodeOffset = 0;
            ElementOffset = 0;
            // A null RigidTransform is left null rather than created here.
            if (RigidTransform != null)
            {
                RigidTransform.Reset();
            }

            UnitSystem = string.Empty;
            ProcessNodalComponents = true;
            NodalComponentKey = string.Empty;
            ProcessElementComponents = true;
            ElementComponentKey = string.Empty;
            ProcessFaceComponents = true;
            FaceComponentKey = string.Empty;
            ProcessModelData = true;
            ProcessMesh200FromCdb = false;
            ProcessThicknessData = true;
            
            // -1 matches the spec default and means no assembly version has been converted yet.
            LastAssemblyVersion = -1;
            LastAssemblyOptions = null;
            LastConversionOptions = null;

            // Rebuilds the tables, dropping all recorded changes and suppression counts.
            this.InitializeUnconsumedChanges();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Initialize UnconsumedChanges spec properties
        /// </summary>
        private void InitializeUnconsumedChanges()
        {
            // New dictionaries are allocated rather than cleared, so references held from before a
            // reset are not affected.
            ModifiedObjects = new Dictionary<uint, Dictionary<uint, List<uint>>>();
            foreach (uint class_id in SupportedModelAssemblyType())
            {
                ModifiedObjects.Add(class_id, new Dictionary<uint, List<uint>>());
            }

            PartsSuppressed = new Dictionary<uint, int>();
        }

        /// <summary>
        /// Restrict the model assembly types to avoid spamming the other classes
        /// </summary>
        private static IEnumerable<uint> SupportedModelAssemblyType()
        {
            // Only these class ids are pre-seeded with an empty entry; the order does not matter,
            // but a duplicate id would make Add throw.
            yield return 413u;
            yield return 400u;
            yield return 186u;
            yield return 575u;
            yield return 632u;
            yield return 416u;
            yield return 588u;
            yield return 583u;
            yield return 586u;
            yield return 584u;
            yield return 593u;
            yield return 541u;
            yield return 148u;
            yield return 447u;
            yield return 889u;
            yield return 626u;
            yield return 749u;
            yield return 750u;
            yield return 751u;
            yield return 754u;
            yield return 752u;
            yield return 753u;
            yield return 755u;
            yield return 756u;
            yield return 757u;
            yield return 759u;
        }
        #endregion
    }
}
