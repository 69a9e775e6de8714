using System;
using System.Collections.Generic;
using Melviren.ModelConverter.RemoteLib.ModelConverter;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.Commands.Refresh;

namespace Melmedex.Simulation.Core.Commands.Refresh
{
    /// <summary>
    /// A helper class to extract upstream input data of a design point and provide to external API.
    /// </summary>
    public class InputOptionsProvider
    {
        #region Private data members
        private int _numberOfCopies = 0;
        private bool _transformOriginal = false;
        private DataReference _source = null;
        private string _sourceModelHash = string.Empty;
        private int _lastAssemblyVersion = 0;
        // Renumbering default to true
        Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly.AddinMeshRenumberingType _addinMeshIdRenumbering = Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly.AddinMeshRenumberingType.Renumber;
        private readonly Dictionary<string, object> _propertiesDictionary = new Dictionary<string, object>();
        private bool _fromMechanical = false;
        #endregion

        #region Public properties
        /// <summary>
        /// Number of copies of the source upstream system.
        /// </summary>
        public int NumberOfCopies
        {
            get { return _numberOfCopies; }
        }

        /// <summary>
        /// Flag to indicate the transformation on Original
        /// </summary>
        public bool TransformOriginal
        {
            get { return _transformOriginal; }
        }

        /// <summary>
        /// Upstream Source Data Object.
        /// </summary>
        public DataReference Source
        {
            get { return _source; }
        }

        /// <summary>
        /// Upstream model geometry Hash
        /// </summary>
        public string SourceModelHash
        {
            get { return _sourceModelHash; }
        }

        /// <summary>
        /// Last synchronized assembly version.
        /// </summary>
        public int LastAssemblyVersion
        {
            get { return _lastAssemblyVersion; }
        }

        /// <summary>
        /// Addin mesh renumbering type - Renumber or Retain.
        /// </summary>
        public Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly.AddinMeshRenumberingType AddinMeshIdRenumbering
        {
            get { return _addinMeshIdRenumbering; }
        }

        /// <summary>
        /// Flag to indicate if the source system is SPACECLAIM/DESIGN MODELER OR MECHANICAL SYSTEM.
        /// </summary>
        public bool FromMechanical
        {
            get { return _fromMechanical; }
        }

        /// <summary>
        /// Property dictionary collected from the facet properties of RigidTransform
        /// </summary>
        public Dictionary<string, object> PropertiesDictionary
        {
            get { return _propertiesDictionary; }
        }
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="context">The query context inside the AnswerEngine process.</param>
        /// <param name="sourceDataContainer">Source data container for the upstream system data.</param>
        /// <param name="currentContainer">Current containter in search of the transfer properties stored in the database.</param>
        public InputOptionsProvider(IQueryContext context, DataContainerReference sourceDataContainer, DataContainerReference currentContainer)
        {
            Initialize(context, sourceDataContainer, currentContainer);
        }

        /// <summary>
        /// Initializes the upstream data.
        /// </summary>
        /// <param name="context">The query context inside the AnswerEngine process.</param>
        /// <param name="sourceDataContainer">Source data container for the upstream system data.</param>
        /// <param name="currentContainer">Current containter in search of the transfer properties stored in the database.</param>
        private void Initialize(IQueryContext context, DataContainerReference sourceDataContainer, DataContainerReference currentContainer)
        {
            // Get container object
            DataReference importOptionRef = ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(context, currentContainer, sourceDataContainer);
            // Without stored import options for this source, every field keeps its default: zero
            // copies, no transform, Renumber, an empty properties dictionary and a null Source.
            if (importOptionRef == null)
                return;

            // TryBind may yield null; the reads below dereference importOptions without a check,
            // so a bound options object is assumed once the reference exists.
            SimulationImportOptions importOptions = DataModelHelper.TryBind<SimulationImportOptions>(context, importOptionRef);
            // This call also sets _fromMechanical when the source is neither a modeler nor a study
            // task, so it must run before FromMechanical is read.
            DataReference upstreamModel = GetUpstreamModelSource(context, sourceDataContainer);
            // Get Source GeometryHash
            _sourceModelHash = DataModelHelper.GetProperty<string>(context, upstreamModel, "GeometryHash");
            //Get geometry attach type. If ALL_GEOMETRY flag is 1, the DM to Simulation transfer process has to occur in the same way as generic Mechanical to Simulation transfer
            bool isAttachAllBodies = DataModelHelper.GetProperty<int>(context, upstreamModel, "AttachType") == 1;

            // Lock container for performance
            using (context.ContainerReadLock(importOptionRef.Container))
            {
                // All option reads happen under one read lock on the options container, so the
                // values come from a single consistent state.
                _numberOfCopies = importOptions.NumberOfCopies;
                _transformOriginal = importOptions.RigidTransform.TransformOriginal;
                bool renumberMeshElementsAutomatically = importOptions.RenumberMeshElementsAutomatically;

                // The boolean option maps onto the two-valued converter enum: true gives Renumber,
                // false gives Retain.
                _addinMeshIdRenumbering = renumberMeshElementsAutomatically ? Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly.AddinMeshRenumberingType.Renumber : Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly.AddinMeshRenumberingType.Retain;

                Quantity originX = importOptions.RigidTransform.OriginX;
                // Each quantity is split into a value key and a matching "Unit" key, so consumers
                // rebuild it from the pair, for example OriginX 0.5 with OriginXUnit "m".
                _propertiesDictionary.Add ("OriginX", originX.Value);
                _propertiesDictionary.Add ("OriginXUnit", originX.Unit);

                Quantity originY = importOptions.RigidTransform.OriginY;
                _propertiesDictionary.Add ("OriginY", originY.Value);
                _propertiesDictionary.Add ("OriginYUnit", originY.Unit);

                // When all bodies are attached, Z offset and the YZ and ZX rotations are forced to
                // zero, leaving only an in-plane X/Y shift and an XY rotation.
                Quantity originZ = isAttachAllBodies ? new Quantity(0, "m") : importOptions.RigidTransform.OriginZ;
                // Dictionary.Add throws on a duplicate key, so Initialize must run only once per
                // instance.
                _propertiesDictionary.Add("OriginZ", originZ.Value);
                _propertiesDictionary.Add("OriginZUnit", originZ.Unit);

                Quantity thetaXY = importOptions.RigidTransform.ThetaXY;
                _propertiesDictionary.Add("ThetaXY", thetaXY.Value);
                _propertiesDictionary.Add("ThetaXYUnit", thetaXY.Unit);

                Quantity thetaYZ = isAttachAllBodies ? new Quantity(0, "radian") : importOptions.RigidTransform.ThetaYZ;
                _propertiesDictionary.Add("ThetaYZ", thetaYZ.Value);
                _propertiesDictionary.Add("ThetaYZUnit", thetaYZ.Unit);

                Quantity thetaZX = isAttachAllBodies ? new Quantity(0, "radian") : importOptions.RigidTransform.ThetaZX;
                _propertiesDictionary.Add("ThetaZX", thetaZX.Value);
                _propertiesDictionary.Add("ThetaZXUnit", thetaZX.Unit);
                _lastAssemblyVersion = importOptions.LastAssemblyVersion;
         }
            // Source is read after the lock is released; it is still set only when import options
            // were found.
            _source = importOptions.Source;
        }

        /// <summary>
        /// Gets the DataReference of upstream model Data Object
        /// </summary>
        /// <param name="context">The query context inside the AnswerEngine process.</param>
        /// <param name="sourceDataContainer">Source data container for the upstream system data.</param>
        /// <returns></returns>
        private DataReference GetUpstreamModelSource(IQueryContext context, DataContainerReference sourceDataContainer)
        {
            DataReference upstreamModel = null;
            // The container type string decides how the upstream model object is found; the
            // strings must match the registered container type names exactly.
            if (sourceDataContainer.Type == "Melmedex.DesignModeler.Core.Addin:Geometry")
            {
                upstreamModel = ProjectHierarchyHelpers.GetModelerObjectDataReference(context, sourceDataContainer);
            }
            else if (sourceDataContainer.Type == "Melmedex.Study.Addin.Addin:Task.Meshing" || sourceDataContainer.Type == "Melmedex.Study.Addin.Addin:Task.Mesh Modeling")
            {
                upstreamModel = ProjectHierarchyHelpers.GetAIMGeometryMeshOutputDataReference(context, sourceDataContainer);
            }
            else if (sourceDataContainer.Type == "Melmedex.Study.Addin.Addin:Task.Physics Definition")
            {
                upstreamModel = AIMMechanicalPhysicsDefinitionTransferHelper.GetAIMMechanicalPhysicsDefinitionOutputDataReference(context, sourceDataContainer);
            }
            else
            {
                // Any unrecognised container type is treated as a Mechanical system, which is the
                // only branch that sets _fromMechanical.
                DataContainerReference modelContainer = Addin.GetModelContainer(context, sourceDataContainer);
                upstreamModel = ProjectHierarchyHelpers.GetModelObjectDataReference(context, modelContainer);
                _fromMechanical = true;
            }
            return upstreamModel;
        }
    }
}
