/*
 * Stores the identity and type description of a system as plain Spec fields, registered under the
 * entity name "MechanicalSystemType" with a deprecated alias. Member applicability is delegated to
 * MechanicalSysDataApplicabilityHandler through the DataEntity attribute. Most fields are strings
 * that default to null and are filled in by other code. A separate group carries IC Engine mesh
 * settings. The IResettable contract is met by an empty Reset, so a reset made through the
 * interface leaves every value unchanged.
 */
using System;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Objects that can be created directly in System Manager must persist their state within the containing project.
    /// The object model is shared between system, information about the object and metadata about the object.
    /// </summary>
    [DataEntity("MechanicalSystemType", Exposure = ExposureLevel.None, DeprecatedAlias = "SimulationSystemType",
        MemberApplicabilityHandler = typeof(MechanicalSysDataApplicabilityHandler))]
    public class SystemTypeObject : DataObject, IResettable
    {
        #region Info Only properties

        //-----------------------------------------------------------------------------
        // The following properties are required for simulation model data persistence.
        //-----------------------------------------------------------------------------

        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string PhysicsType;
        /// <summary>
        /// Like PhysicsType, this raw type string is kept at Advanced exposure; the matching
        /// DisplayString field below is what the property grid shows with a label.
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string AnalysisType;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string SolverType;

        /// <summary>
        /// The three DisplayString fields are the only members in this region with a Label and a
        /// Group, so they alone form the "System Information" group in the property grid.
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Label = "Physics", Group = "System Information")]
        public string PhysicsTypeDisplayString;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Label = "Analysis", Group = "System Information")]
        public string AnalysisTypeDisplayString;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Label = "Solver", Group = "System Information")]
        public string SolverTypeDisplayString;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string SystemTypeCombination;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string DelimitedSystemTypeCominbation;

        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string SetupEntityType;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string SolutionEntityType;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string ResultsEntityType;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string SetupDataEntityType;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string SolutionDataEntityType;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string ResultsDataEntityType;

        /// <summary>
        /// Id, SystemName and SystemID are independent strings, and nothing in this class keeps
        /// them consistent with each other.
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string Id;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string SystemName;
        [Spec(Default = null, Access = SpecAccess.PropertyGrid, Exposure = ExposureLevel.Advanced)]
        public string SystemID;
        #endregion Info Only properties

        #region IC Engine properties
        /// <summary>
        /// This flag is persistent but hidden from exposure (None), and it starts off as false.
        /// </summary>
        [Spec(Label = "Automatically Setup On Edit", Group = "IC Engine", Usage = default(SpecUsage), Default = false, IsPersistent = true,
            Exposure = ExposureLevel.None)]
        public bool ICEngineAutoSetup;
        [Spec(Label = "Mesh Settings", Default = "Edit Mesh Settings", Usage = SpecUsage.Detail, Group = "IC Engine")]
        public string ICEngineMeshSettings;
        /// <summary>
        /// All the IC Engine mesh panel values are held together in a single string, with null as
        /// the default, and it cannot be parameterized.
        /// </summary>
        [Spec(Label = "ICEngine mesh panel values", Default = null,
            IsParameterizable = false, Group = "IC Engine", Usage = default(SpecUsage), Exposure = ExposureLevel.Advanced)]
        public string ICEngineMeshPanelValues;
        /// <summary>
        /// Min and Default are both given as the text "0 [mm]" with QuantityName Length, so the
        /// default sits exactly at the lower bound and negative sizes fall outside the range.
        /// </summary>
        [Spec(Label = "Reference Mesh Size", Min = "0 [mm]", Group = "IC Engine", Default = "0 [mm]", Access = default(SpecAccess),
            QuantityName = "Length", Usage = default(SpecUsage), IsPersistent = true)]
        public Melmedex.Core.Units.Quantity RefMeshSize;
        #endregion
        #region Constructors
        /// <summary>
        /// Create a SimulationSystemType Object
        /// </summary>
        public SystemTypeObject(string name, DataObjectContainer container) : base(name, container)
        {
        }
        #endregion

        #region IResettable Implementation
        /// <summary>
        /// Reset is implemented explicitly, so it can only be called through an IResettable
        /// reference, and its empty body keeps all system data when a container resets its objects.
        /// </summary>
        void IResettable.Reset()
        {}
        #endregion
    }
}
