using Melmedex.Core.Units;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using MechanicalTools.MechanicalTools;
using System;
using System.Collections.Generic;
using Melviren.HDF5.Interop;



namespace MechanicalTools
{

    /// <summary>HDF5 attribute information</summary>
    public struct H5AttributeInfo
    {
        /// <summary>Character set of the attribute name</summary>
        public H5T.CSET CharacterSet;
        /// <summary>Creation order</summary>
        public uint CreationOrder;
        /// <summary>Whether the creation order is valid</summary>
        public uint CreationOrderValid;
        /// <summary>Size of the attribute data</summary>
        public ulong DataSize;
    }

    /// <summary>OBRITEC beam section</summary>
    public interface IAAPBeamSection
    {
        /// <summary> Beam Section Type </summary>
        BeamSectionTypeEnum SectionType { get; }
        /// <summary> Cross Sectional Area </summary>
        Quantity CrossSectionArea { get; }
    }
    /// <summary>OBRITEC beam section - arbitrary</summary>
    public interface IArbitraryShapedSection : IAAPBeamSection
    {                    
        /// <summary> Area </summary>
        Quantity Area { get; }
        
        /// <summary>Centroid x</summary>
        Quantity CentroidAbscissa { get; }
        
        /// <summary>Centroid y</summary>
        Quantity CentroidOrdinate { get; }
        
        /// <summary>Second Moment</summary>
        Quantity MomentofInertiaOfArea23Axis { get; }
        
        /// <summary>Second Moment</summary>
        Quantity MomentOfInertiaOfArea2ndAxis { get; }
        
        /// <summary>Second Moment </summary>
        Quantity MomentOfInertiaOfArea3rdAxis { get ; }
        
        /// <summary>Torsion Shear Center</summary>
        Quantity ShearCenterAbscissa { get; }
        
        /// <summary>Torsion Shear Center</summary>
        Quantity ShearCenterOrdinate { get; }

        /// <summary>Torsion </summary>
        Quantity Torsion { get; }
        
        /// <summary> Warping factor </summary>
        Quantity Warping { get; }
    }
    /// <summary>
    /// Beam connection between two scopings, carrying a material name and a cross section.
    /// </summary>
    public interface IBeamConnectionDataObject : IDualScopedDataObject, IDataObject, IDualAttachedDataObject
    {
        /// <summary>
        /// Name of the material assigned to the beam.
        /// </summary>
        string MaterialName { get; }

        /// <summary>
        /// Cross section of the beam; the concrete section interface is given by SectionType.
        /// </summary>
        IAAPBeamSection Section { get; }
    }
    /// <summary>Beam Mesh Section</summary>
    public interface IBeamMeshSection
    {
        /// <summary>Get cells</summary>
        /// <returns>The cell collection</returns>
        System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<int>> GetCells();
        /// <summary>Get nodes</summary>
        /// <param name="unitsystem">Unit system name</param>
        /// <returns>The nodal coordinates</returns>
        System.Collections.Generic.Dictionary<uint, double[]> GetNodes(string unitsystem);
    }
    /// <summary>Interface for Channel shaped section</summary>
    public interface IChannelShapedSection : IAAPBeamSection
    {
        /// <summary>Height of the section </summary>
        Quantity Height { get; }
        /// <summary>Thickness of the section [4] </summary>
        Quantity[] Thickness{ get; }
        /// <summary>Width of the section [2]</summary>
        Quantity[] Width { get; }
    }
    /// <summary>Interface for Circular section</summary>
    public interface ICircularSection : IAAPBeamSection
    {
        /// <summary>Radius of the section </summary>
        Quantity Radius { get; }
    }
    /// <summary>Interface for Hat shaped section</summary>
    public interface IHatShapedSection : IAAPBeamSection
    {
        /// <summary> Height of the section </summary>
        Quantity Height{ get; }
        /// <summary> Thickness of the section [5] </summary>
        Quantity[] Thickness{ get; }
        /// <summary> Width of the section [2] </summary>
        Quantity[] Width { get; }
    }
    /// <summary>Interface for Hollow rectangular shaped section</summary>
    public interface IHollowRectanglar : IAAPBeamSection
    {
        /// <summary>Height of the section </summary>
        Quantity Height{ get; }
        /// <summary>Width of the section</summary>
        Quantity Width{ get; }
        /// <summary>Thickness of the section [4]</summary>
        Quantity[] Thickness{ get; }
    }
    /// <summary>Interface for I shaped section</summary>
    public interface IIShapedSection : IAAPBeamSection
    {
        /// <summary>Height of the section </summary>
        Quantity Height { get; }
        /// <summary>Thickness of the section [3] </summary>
        Quantity[] Thickness{ get; }
        /// <summary> Width of the section [3]</summary>
        Quantity[] Width { get; }
    }

    /// <summary>Interface for L shaped section</summary>
    public interface ILShapedSection : IAAPBeamSection
    {
        /// <summary>Height of the section </summary>
        Quantity Height{ get; }
        /// <summary> Thickness of the section [2]</summary>
        Quantity[] Thickness{ get; }
        /// <summary> Width of the section</summary>
        Quantity Width { get; }

    }
    /// <summary>Hydrostatic pressure load interface</summary>
    public interface IHydrostaticPressure
    {
        /// <summary>Fluid density</summary>
        Quantity FluidDensity { get; }
        /// <summary>Fluid acceleration components</summary>
        Quantity[] HydrostaticAcceleration { get; }
        /// <summary>Free surface coordinates</summary>
        Quantity[] FreeSurfaceCoordinates { get; }
        /// <summary>Specifies to which side the pressure will be applied.</summary>
        ShellFaceTypeEnum ShellFace { get; }
    }

    /// <summary>Boundary load data object</summary>
    public interface IBoundaryLoadDataObject : ISingleScopedDataObject, IDataObject
    {
        /// <summary> The type of boundary load </summary>
        BoundaryLoadTypeEnum BoundaryLoadType { get; }
        
        /// <summary> The type of definition for orientation of boundary load </summary>
        BoundaryLoadDefinitionTypeEnum BoundaryLoadDefinitionType { get; }

        /// <summary>Contains data for variable type boundary loads.</summary>
        Dictionary<string, object> LoadVariation
        {
            // Keys and value types of this dictionary are defined by the implementation; use
            // GetVariationDataType to learn how a component is stored.
            get;
        }
        /// <summary>Get the variation data type for the component</summary>
        /// <param name="component">the component name</param>
        /// <returns>the data type</returns>
        BoundaryLoadDataType GetVariationDataType(string component);
        /// <summary>Determines whether a component is null or zero</summary>
        /// <param name="component">the component</param>
        /// <returns>the null status</returns>
        bool IsNullOrZero(string component);
    }

    /// <summary>Command editor</summary>
    public interface ICommandEditor : IDataObject
    {
        /// <summary>Command text</summary>
        string Text { get; set; }
        /// <summary>Determines if object is currently suppressed.</summary>
        bool Suppressed { get; }
    }

    /// <summary>Composite section</summary>
    public interface ICompositeSection : IShellSection, ISingleScopedDataObject, IDataObject
    {
        /// <summary>Layers of the section</summary>
        IEnumerable<ISectionLayer> Layers { get; }
    }

    /// <summary>Define an interface for contact properties</summary>
    public interface IContactDataObject
    {
        /// <summary>Contact type</summary>
        ContactTypeEnum ContactType { get; }
        /// <summary>Contact behavior</summary>
        ContactBehaviorEnum ContactBehavior { get; }
        /// <summary>Contact formulation</summary>
        ContactFormulationEnum ContactFormulation { get; }
        /// <summary>Friction coefficient</summary>
        double FrictionCoefficient { get; }
        /// <summary>Dynamic friction coefficient</summary>
        double DynamicFrictionCoefficient { get; }
        /// <summary>Decay friction constant</summary>
        double DecayFrictionConstant { get; }
    }
    /// <summary>Define an interface for detonation load</summary>
    public interface IDetonation
    {
        /// <summary>Instantaneous burn option</summary>
        bool InstantaneousBurnOption { get; }
        /// <summary>Coordinates</summary>
        Quantity[] Coordinates { get; }
        /// <summary>Detonation time</summary>
        Quantity DetonationTime { get; }
    }

    /// <summary>Attachment settings of a dual scoped connection</summary>
    public interface IDualAttachedDataObject
    {
        /// <summary>Attachment of the mobile geometry</summary>
        AttachmentTypeEnum MobileGeometryAttachment { get; }
        /// <summary>Attachment of the reference geometry</summary>
        AttachmentTypeEnum ReferenceGeometryAttachment { get; }
        /// <summary>Scoping type</summary>
        DualConnectionScopingType ScopingType { get; }
    }

    /// <summary>Defines interface for dual scoped contact data object</summary>
    public interface IDualScopedContactDataObject : IDualScopedDataObject, IDataObject, IContactDataObject
    {
        /// <summary>breakability criteria for a connection</summary>
        BreakabilityCriteriaEnum BreakabilityCriteria { get; }
        /// <summary>Contact breakability</summary>
        IContactBreakability ContactBreakability { get; }
        /// <summary>Maximum offset</summary>
        Quantity MaximumOffset { get; }
        /// <summary>Contact side</summary>
        ShellFaceTypeEnum ContactShellFace { get; }
        /// <summary>Target side</summary>
        ShellFaceTypeEnum TargetShellFace { get; }
        /// <summary>Command editors</summary>
        System.Collections.Generic.List<ICommandEditor> CommandEditors { get; }
    }
    /// <summary>Forced break away conditions.</summary>
    public interface IForceBreakability : IContactBreakability
    {
        /// <summary>Normal force exponent.</summary>
        Quantity NormalForceExponent { get; }
        /// <summary>Normal force limit.</summary>
        Quantity NormalForceLimit { get; }
        /// <summary>Shear force exponent.</summary>
        Quantity ShearForceExponent { get; }
        /// <summary>Shear force limit.</summary>
        Quantity ShearForceLimit { get; }
    }

    /// <summary> Defines dual scoping for Common DataObjects </summary>
    public interface IDualScopedDataObject : IDataObject
    {
        /// <summary> Reference Geometry </summary>
        ISelectionInfo ReferenceGeometry { get; }

        /// <summary> Mobile Geometry </summary>
        ISelectionInfo MobileGeometry { get; }

        /// <summary> Reference Coordinate System </summary>
        ICoordinateSystem ReferenceCoordinateSystem { get; }

        /// <summary> Mobile Coordinate System </summary>
        ICoordinateSystem MobileCoordinateSystem { get; }

        /// <summary>
        /// Determines if object is current Suppressed.
        /// </summary>
        bool Suppressed { get; }
    }

    /// <summary>
    /// shell external load interface
    /// </summary>
    public interface IExternalLoad : ISingleScopedDataObject, IDataObject
    {
        /// <summary>
        /// ShellFace
        /// </summary>
        ShellFaceTypeEnum ShellFace { get; }
        /// <summary>get variable load data (HDF5 group)</summary>
        /// <returns>data dictionary</returns>
        Dictionary<double, Dictionary<Int64, Quantity>> GetVariableData();
        
        /// <summary>
        /// Offset
        /// </summary>
        Quantity Offset { get; }
        
        /// <summary>
        /// OffsetType
        /// </summary>
        ShellSectionOffsetTypeEnum OffsetType { get; }
        
        /// <summary>
        /// External load type
        /// </summary>
        ExternalLoadTypeEnum ExternalLoadType { get; }
        
        /// <summary>
        /// Tabular loading mode
        /// </summary>
        ExternalLoadSteppingTypeEnum TabularLoading { get; }
        
        /// <summary>
        /// Scoping mode
        /// </summary>
        ExternalLoadScopingType ScopingType { get; }
    }

    /// <summary>
    /// shell external thickness interface
    /// </summary>
    public interface IExternalThickness : ISingleScopedDataObject, IDataObject
    {
        /// <summary>
        /// ShellFace
        /// </summary>
        ShellFaceTypeEnum ShellFace { get; }
        /// <summary>get variable load data</summary>
        /// <returns>data dictionary</returns>
        Dictionary<double, Dictionary<int, Quantity>> GetVariableData();
        /// <summary>
        /// Offset
        /// </summary>
        Quantity Offset { get; }
        /// <summary>
        /// OffsetType
        /// </summary>
        ShellSectionOffsetTypeEnum OffsetType { get; }
    }

    /// <summary>
    /// Joint between reference and mobile scopings, with attachment settings from
    /// IDualAttachedDataObject.
    /// </summary>
    public interface IJointDataObject : IDualScopedDataObject, IDataObject, IDualAttachedDataObject
    {
        /// <summary>
        /// Kind of joint.
        /// </summary>
        JointTypeEnum JointType { get; }
    }

    /// <summary>Ply group orientation</summary>
    public partial interface IPlyGroupOrientation
    {
        /// <summary> The ply group name</summary>
        string Name { get; }
        /// <summary>X direction of the vector used to define ply orientation</summary>
        Quantity AxisVectorX { get; }
        /// <summary>Y direction of the vector used to define ply orientation</summary>
        Quantity AxisVectorY { get; }
        /// <summary>Z direction of the vector used to define ply orientation</summary>
        Quantity AxisVectorZ { get; }
    }
    /// <summary>Ply group orientation</summary>
    public partial interface IPlyGroupOrientation
    {
        /// <summary>
        /// This partial part of the interface adds the orientation type entries to the name and
        /// axis members declared in the other part.
        /// </summary>
        IPlyOrientationTypeInfo[] OrientationTypes { get; }
    }
    /// <summary>Ply of a ply group.</summary>
    public interface IPly
    {
        /// <summary>Ply angle</summary>
        Quantity Angle { get; }
        /// <summary> Ply material id</summary>
        string MaterialId { get; }
    }

    /// <summary>Initial condition interface</summary>
    public interface IInitialConditionDataObject : ISingleScopedDataObject, IDataObject
    {
        /// <summary>Type of initial condition.</summary>
        StructuralInitialConditionTypeEnum StructuralInitialConditionType { get; }

        /// <summary>Value of initial condition load.</summary>
        System.Collections.Generic.IList<Quantity> Value { get; }
    }

    /// <summary>Model idealization information</summary>
    public interface IModelIdealization
    {
        /// <summary>Id</summary>
        int ID { get; }
        
        /// <summary>StiffnessBehavior</summary>
        StiffnessTypeEnum StiffnessBehavior { get; }
        
        /// <summary>Model2DType</summary>
        Behavior2DTypeEnum Model2DType { get; }
        
        /// <summary>IntegrationType</summary>
        IntegrationTypeEnum IntegrationType { get; }
        
        /// <summary>FormulationType</summary>
        FormulationTypeEnum FormulationType { get; }
        
        /// <summary>IdealizationType</summary>
        IdealizationTypeEnum IdealizationType { get; }
        
        /// <summary>CoordinateSystem</summary>
        ICoordinateSystem CoordinateSystem { get; }
        
        /// <summary>Thickness</summary>
        Quantity Thickness { get; }
        
        /// <summary>ShellOffsetType</summary>
        ShellSectionOffsetTypeEnum ShellOffsetType { get; }
        
        /// <summary>ShellOffset</summary>
        Quantity ShellOffset { get; }
        
        /// <summary>ReferenceFrame</summary>
        ReferenceFrameEnum ReferenceFrame { get; }
        
        /// <summary>CommandEditors</summary>
        List<ICommandEditor> CommandEditors { get; }
        
        /// <summary>BeamSolverCrossSectionType</summary>
        BeamSectionTypeEnum BeamSolverCrossSectionType { get; }
        
        /// <summary>BodyID</summary>
        uint BodyID { get; }
        
        /// <summary>TransferId</summary>
        string TransferId { get; }
    }

#if SHELLSECTION_COPY // IShellSection stands in IShellSection.cs too: that copy is built.
    /// <summary>Shell section settings</summary>
    public interface IShellSection : IDataObject
    {
        /// <summary>ShellOffset</summary>
        Quantity ShellOffset { get; }
        
        /// <summary>ShellOffsetType</summary>
        ShellSectionOffsetTypeEnum ShellOffsetType { get; }
        
        /// <summary>Thickness</summary>
        Quantity Thickness { get; }
    }
#endif

    /// <summary>CAD Import interface. General properties of an imported CAD model.</summary>
    public interface IAcpImportedModel
    {
        /// <summary>Angle Unit</summary>
        string AngleUnit { get; }
        /// <summary>List of CoordinateSystem</summary>
        List<AcpCoordinateSystem> CoordinateSystems { get; }
        /// <summary>
        /// Length unit name of the imported model, given as a string like AngleUnit.
        /// </summary>
        string LengthUnit { get; }
        /// <summary> List of a material adapter ids.</summary>
        List<string> Materials { get; }
        /// <summary>List of section definitions</summary>
        List< IAcpCompositeSection> Sections { get; }
        /// <summary> Type of sections created in this data model.</summary>
        ShellSectionTypeEnum SectionType { get; }
        /// <summary>
        /// Determines if the imported model is currently suppressed.
        /// </summary>
        bool Suppressed { get; }
    }
}
