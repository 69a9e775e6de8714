namespace MechanicalTools
{
    /// <summary>Attachment Type</summary>
    public enum AttachmentTypeEnum
    {
        /// <summary>Unknown Attachment</summary>
        UnknownAttachment,
        /// <summary>Direct Attachment</summary>
        DirectAttachment,
        /// <summary>Remote Attachment</summary>
        RemoteAttachment,
        Rigid,
    }

    /// <summary>OBRITEC beam section type</summary>
    public enum BeamSectionTypeEnum
    {
        /// <summary>Unknown type</summary>
        Unknown,
        /// <summary>Circular type</summary>
        Circular,
        /// <summary>Rectangular type</summary>
        Rectangular,
        /// <summary>Quadrilateral Type</summary>
        Quadrilateral,
        /// <summary>Tube Type</summary>
        TubeShaped,
        /// <summary>Channel Type</summary>
        ChannelShaped,
        /// <summary>Z Type</summary>
        ZShaped,
        /// <summary>L Type</summary>
        LShaped,
        /// <summary>I Type</summary>
        IShaped,
        /// <summary>T Type</summary>
        TShaped,
        /// <summary>Hat Type</summary>
        HatShaped,
        /// <summary>Hollow Rectangle Type</summary>
        HollowRectanglar,
        /// <summary>Arbitrary Type</summary>
        ArbitraryShaped,
        /// <summary>Mesh Section</summary>
        MeshSection,
        BeamIntegratedSurface,
        GeneralBeam,
        Channel_Shaped = ChannelShaped,
        Hat_Shaped = HatShaped,
        Hollow_Rectangular = HollowRectanglar,
        I_Shaped = IShaped,
        L_Shaped = LShaped,
        T_Shaped = TShaped,
        Tube_Shaped = TubeShaped,
        Z_Shaped = ZShaped,
        User_defined = ArbitraryShaped,
    }

    /// <summary>Behavior2DTypeEnum</summary>
    public enum Behavior2DTypeEnum
    {
        /// <summary>Unknown</summary>
        Unknown,//    0
        /// <summary>AxiSymmetric</summary>
        AxiSymmetric,//    1
        /// <summary>PlaneStrain</summary>
        PlaneStrain,//    2
        /// <summary>PlaneStress</summary>
        PlaneStress,//    3
        /// <summary>ByBody</summary>
        ByBody,//    4
        /// <summary>GeneralizedPlaneStrain</summary>
        GeneralizedPlaneStrain,//    5
        NoBehavior = Unknown,
    }

    /// <summary>Boundary Load Component Type</summary>
    public enum BoundaryLoadComponentTypeEnum
    {
        /// <summary>None</summary>
        None = -1,
        /// <summary>Static</summary>
        Static,
        /// <summary>Scalar</summary>
        Scalar,
        /// <summary>Component X</summary>
        ComponentX,
        /// <summary>Component Y</summary>
        ComponentY,
        /// <summary>Component Z</summary>
        ComponentZ,
        /// <summary>Rotation X</summary>
        RotationX,
        /// <summary>Rotation Y</summary>
        RotationY,
        /// <summary>Rotation Z</summary>
        RotationZ,
        /// <summary>Pretension</summary>
        Pretension,
        /// <summary>Scalar2</summary>
        Scalar2,
        /// <summary>Adjuster</summary>
        Adjuster,
        /// <summary>Calculated Scalar</summary>
        CalculatedScalar,
        /// <summary>Component XY</summary>
        ComponentXY,
        /// <summary>Component XZ</summary>
        ComponentXZ,
        /// <summary>Component YZ</summary>
        ComponentYZ,
        /// <summary>Component XYZ</summary>
        ComponentXYZ,
        /// <summary>Bushing Displacement per Unit X</summary>
        BushingPerUnitXFx,
        /// <summary>Bushing Displacement per Unit X</summary>
        BushingPerUnitXFy,
        /// <summary>Bushing Displacement per Unit X</summary>
        BushingPerUnitXFz,
        /// <summary>Bushing Displacement per Unit X</summary>
        BushingPerUnitXMx,
        /// <summary>Bushing Displacement per Unit X</summary>
        BushingPerUnitXMy,
        /// <summary>Bushing Displacement per Unit X</summary>
        BushingPerUnitXMz,
        /// <summary>Bushing Rotation per Unit Y</summary>
        BushingPerUnitYFy,
        /// <summary>Bushing Rotation per Unit Y</summary>
        BushingPerUnitYFz,
        /// <summary>Bushing Rotation per Unit Y</summary>
        BushingPerUnitYMx,
        /// <summary>Bushing Rotation per Unit Y</summary>
        BushingPerUnitYMy,
        /// <summary>Bushing Rotation per Unit Y</summary>
        BushingPerUnitYMz,
        /// <summary>Bushing Velocity per Unit Z</summary>
        BushingPerUnitZFz,
        /// <summary>Bushing Velocity per Unit Z</summary>
        BushingPerUnitZMx,
        /// <summary>Bushing Velocity per Unit Z</summary>
        BushingPerUnitZMy,
        /// <summary>Bushing Velocity per Unit Z</summary>
        BushingPerUnitZMz,
        /// <summary>Bushing Angular Velocity per Unit Thx</summary>
        BushingPerUnitThxMx,
        /// <summary>Bushing Angular Velocity per Unit Thx</summary>
        BushingPerUnitThxMy,
        /// <summary>Bushing Angular Velocity per Unit Thx</summary>
        BushingPerUnitThxMz,
        /// <summary>Bushing Angular Velocity per Unit Thy</summary>
        BushingPerUnitThyMy,
        /// <summary>Bushing Angular Velocity per Unit Thy</summary>
        BushingPerUnitThyMz,
        /// <summary>Bushing Angular Velocity per Unit Thz</summary>
        BushingPerUnitThzMz
    }
    /// <summary>Boundary Load Data Type</summary>
    public enum BoundaryLoadDataType
    {
        /// <summary>Constant</summary>
        Constant,
        /// <summary>Table</summary>
        Table,
        /// <summary>Function</summary>
        Function,
        /// <summary>Constant Tiny</summary>
        ConstantTINY,
        /// <summary>Constant Ramped</summary>
        ConstantRamped,
        Magnitude = Constant,
        Tabular = Table,
    }
    /// <summary>Boundary Load Data View Type</summary>
    public enum BoundaryLoadDataViewTypeEnum
    {
        /// <summary>Constant</summary>
        Constant,
        /// <summary>Tabular</summary>
        Tabular,
        /// <summary>Function</summary>
        Function
    }
    /// <summary>Boundary Load Definition Type</summary>
    public enum BoundaryLoadDefinitionTypeEnum
    {
        /// <summary>Unknown</summary>
        Unknown,
        /// <summary>Normal To</summary>
        NormalTo,
        /// <summary>Vector</summary>
        Vector,
        /// <summary>Components</summary>
        Components,
        /// <summary>Component X</summary>
        ComponentX,
        /// <summary>Component Y</summary>
        ComponentY,
        /// <summary>Component Z</summary>
        ComponentZ,
        BOUNDARYLOAD_COMPONENT_MAGNITUDE,
        Normal = NormalTo,
        AxisDefinedAsDirection = Vector,
        BOUNDARYLOAD_COMPONENT = Components,
    }
    /// <summary>Boundary Load Type</summary>
    public enum BoundaryLoadTypeEnum
    {
        /// <summary>Unknown</summary>
        Unknown,
        /// <summary>Structural Pressure</summary>
        StructuralPressure,
        /// <summary>Structural Vector Pressure</summary>
        StructuralVectorPressure,
        /// <summary>Structural Temperature</summary>
        StructuralTemperature,
        /// <summary>Structural Force</summary>
        StructuralForce,
        /// <summary>Structural Remote Force</summary>
        StructuralRemoteForce,
        /// <summary>Structural Hydrostatic Pressure</summary>
        StructuralHydrostaticPressure,
        /// <summary>Structural Voltage</summary>
        StructuralVoltage,
        /// <summary>Structural Flux Parallel</summary>
        StructuralFluxParallel,
        /// <summary>Structural Current</summary>
        StructuralCurrent,
        /// <summary>Structural Cylinder Bearing Load</summary>
        StructuralCylinderBearingLoad,
        /// <summary>Structural Pretension Bolt Load</summary>
        StructuralPretensionBoltLoad,
        /// <summary>Structural Support</summary>
        StructuralSupport,
        /// <summary>Structural Frictionless Support</summary>
        StructuralFrictionlessSupport,
        /// <summary>Structural Compression Only</summary>
        StructuralCompressionOnly,
        /// <summary>Structural Cylinder Fixed Support</summary>
        StructuralCylinderFixedSupport,
        /// <summary>Structural Simple Support</summary>
        StructuralSimpleSupport,
        /// <summary>Structural Elastic Support</summary>
        StructuralElasticSupport,
        /// <summary>Structural Line Pressure</summary>
        StructuralLinePressure,
        /// <summary>Structural Displacement</summary>
        StructuralDisplacement,
        /// <summary>Structural Remote Displacement</summary>
        StructuralRemoteDisplacement,
        /// <summary>Structural Moment</summary>
        StructuralMoment,
        /// <summary>Structural Heat Flux</summary>
        StructuralHeatFlux,
        /// <summary>Structural Convection</summary>
        StructuralConvection,
        /// <summary>Structural Perfectly Insulated</summary>
        StructuralPerfectlyInsulated,
        /// <summary>Structural Heat Flow</summary>
        StructuralHeatFlow,
        /// <summary>Structural Heat Generation</summary>
        StructuralHeatGeneration,
        /// <summary>Structural Radiation</summary>
        StructuralRadiation,
        /// <summary>Structural Rotation</summary>
        StructuralRotation,
        /// <summary>Structural Fixed Support</summary>
        StructuralFixedSupport,
        /// <summary>Structural Rotational Velocity</summary>
        StructuralRotationalVelocity,
        /// <summary>Structural Acceleration</summary>
        StructuralAcceleration,
        /// <summary>Structural Joint Displacement</summary>
        StructuralJointDisplacement,
        /// <summary>Structural Joint Rotation</summary>
        StructuralJointRotation,
        /// <summary>Structural Joint Rotational Velocity</summary>
        StructuralJointRotationalVelocity,
        /// <summary>Structural Joint Acceleration</summary>
        StructuralJointAcceleration,
        /// <summary>Structural Joint Rotational Acceleration</summary>
        StructuralJointRotationalAcceleration,
        /// <summary>Structural Joint Velocity</summary>
        StructuralJointVelocity,
        /// <summary>Structural Joint Force</summary>
        StructuralJointForce,
        /// <summary>Structural Joint Moment</summary>
        StructuralJointMoment,
        /// <summary>Structural Normal To Displacement</summary>
        StructuralNormalToDisplacement = 42,
        /// <summary>Structural PSD Acceleration</summary>
        StructuralPSDAcceleration = 46,
        /// <summary>Structural PSD G Acceleration</summary>
        StructuralPSDGAcceleration,
        /// <summary>Structural PSD Displacement</summary>
        StructuralPSDDisplacement,
        /// <summary>Structural PSD Velocity</summary>
        StructuralPSDVelocity,
        /// <summary>Structural Velocity</summary>
        StructuralVelocity = 54,
        /// <summary>Structural Normal To Velocity</summary>
        StructuralNormalToVelocity,
        /// <summary>Structural RS Acceleration</summary>
        StructuralRSAcceleration,
        /// <summary>Structural RS G Acceleration</summary>
        StructuralRSGAcceleration,
        /// <summary>Structural RS Displacement</summary>
        StructuralRSDisplacement,
        /// <summary>Structural RS Velocity</summary>
        StructuralRSVelocity,
        /// <summary>Structural Transmit</summary>
        StructuralTransmit,
        /// <summary>Structural Vector Line Pressure</summary>
        StructuralVectorLinePressure,
        /// <summary>Structural Cylindrical Displacement</summary>
        StructuralCylindricalDisplacement = 65,
        /// <summary>Structural Cylindrical Velocity</summary>
        StructuralCylindricalVelocity,
        /// <summary>Structural Detonation</summary>
        StructuralDetonation = 72,
        /// <summary>Structural Shell Thickness</summary>
        StructuralShellThickness,
        /// <summary>Structural Pipe Pressure</summary>
        StructuralPipePressure = 75,
        /// <summary>Structural Pipe Temperature</summary>
        StructuralPipeTemperature,
        BOUNDARYLOAD_REMOTE_ACCELERATION,
        BOUNDARYLOAD_REMOTE_VELOCITY,
        IFQ0_LSDYNANonlinear,
        IFSpnedEdgeLoadRot,
        IFSpnedSurfaceLoadRot,
        Move,
        PrescribedAcceleration,
        WBNOFniDisplacement,
        WBNOFniNodalAngularVeloc,
        WBNOFniSpecifiedDisplacementLoad,
        WBNOFniSupport,
        semiAnalyticalScalapack,
        Acceleration = StructuralAcceleration,
        Pressure = StructuralPressure,
        NormalPressure = StructuralVectorPressure,
        Force = StructuralForce,
        LineForce = StructuralRemoteForce,
        RemoteForce = StructuralRemoteForce,
        Moment = StructuralMoment,
        Displacement = StructuralFixedSupport,
        Velocity = StructuralVelocity,
        Velocity2 = StructuralDisplacement,
        PrescribedDisplacement = StructuralDisplacement,
        PrescribedVelocity = StructuralVelocity,
        Support = StructuralSimpleSupport,
        SimplySupported = StructuralSimpleSupport,
        Pressure2 = StructuralHydrostaticPressure,
        RemoteDisplacement = StructuralRemoteDisplacement,
        PressureLine = StructuralLinePressure,
        Transmit = StructuralTransmit,
        RotationalDisplacement = StructuralRotation,
        Detonation = StructuralDetonation,
        BOUNDARYLOAD_PRESSURE = StructuralPressure,
        BOUNDARYLOAD_VELOCITY = StructuralVelocity,
        BOUNDARYLOAD_DISPLACEMENT = StructuralDisplacement,
        BOUNDARYLOAD_ACCELERATION = StructuralAcceleration,
        BOUNDARYLOAD_REMOTE_DISPLACEMENT = StructuralRemoteDisplacement,
    }

    /// <summary>Defines breakability criteria for a connection.</summary>
    public enum BreakabilityCriteriaEnum
    {
        /// <summary>No breakability</summary>
         None = 0,
         /// <summary>Break based on normal and shear forces</summary>
         ForceBased = 1,
         /// <summary>Break based on von Mises and p stress</summary>
         StressBased = 2,
        Force = ForceBased,
        StressController = StressBased,
    }
    /// <summary>Chart contact sides</summary>
    public enum ChartContactSideEnum
    {
        /// <summary>Slave side</summary>
            Slave=0,
        /// <summary>Master side</summary>
            Master=1,
        /// <summary>Unknown</summary>
            Unknown=2,
        CHART_SIDE_SLAVE = Slave,
    }

    /// <summary>Chart selection types</summary>
    public enum ChartSelectionTypeEnum
    {
        /// <summary>Geometry selection</summary>
        ChartGeometrySelection = 0,
        /// <summary>Coordinate system selection</summary>
        ChartCoordinateSystemSelection = 1,
        /// <summary>Named selection</summary>
        ChartNamedSelection = 2,
        /// <summary>Boundary condition selection</summary>
        ChartBoundaryConditionSelection = 3,
        /// <summary>No selection</summary>
        ChartNoSelection = 4,
        /// <summary>Contact region selection</summary>
        ChartContactRegionSelection = 5,
        /// <summary>Remote point selection</summary>
        ChartRemotepointSelection = 6,
        /// <summary>Beam connection selection</summary>
        ChartBeamConnectionSelection = 7,
        /// <summary>User defined coordinates</summary>
        ChartUserDefinedCoordinates = 8,
        /// <summary>Mesh connection selection</summary>
        ChartMeshconnectionSelection = 9,
        /// <summary>Spring connection selection</summary>
        ChartSpringConnectionSelection = 10,
        /// <summary>Slice plane selection</summary>
        ChartSlicePlaneSurfaceSelection = 11,
        /// <summary>Bearing connection selection</summary>
        ChartBearingConnectionSelection = 12,
        /// <summary>Body interaciton selection</summary>
        ChartBodyInteractionSelection = 13,
        /// <summary>Global maximum</summary>
        ChartGlobalMaximum = 14,
        /// <summary>Global minimum</summary>
        ChartGlobalMinimum = 15,
        BodyBodyCalculation,
        NodalCFDForce,
        NodalExternalAndInternalForces,
        NodalNormalForce,
        SurfaceForceAndMoment,
        Geometry = ChartGeometrySelection,
        NamedSelection = ChartNamedSelection,
        GlobalMax = ChartGlobalMaximum,
        GlobalMin = ChartGlobalMinimum,
        CHART_LOCATION_METHOD_CONTACT = ChartContactRegionSelection,
        CHART_LOCATION_METHOD_BODY_INTERACTION = ChartBodyInteractionSelection,
        RemotePointCalculation = ChartRemotepointSelection,
        UserInputPoint = ChartUserDefinedCoordinates,
    }

    /// <summary>Contact behavior</summary>
    public enum ContactBehaviorEnum
    {
        /// <summary>Asymmetric</summary>
        Asymmetric = 0,
        /// <summary>Symmetric</summary>
        Symmetric = 1,
        /// <summary>Auto asymmetric</summary>
        AutoAsymmetric = 2,
        /// <summary>Symmetric, program controlled</summary>
        SymmetricContactProgramControlled = 3,
        ForceOneWayContact,
        Program = SymmetricContactProgramControlled,
        TreatAsAsymmetric = Asymmetric,
    }

    /// <summary>Contact formulation</summary>
    public enum ContactFormulationEnum
    {
        /// <summary>Augmented Lagrange</summary>
        AugmentedLagrange = 0,
        /// <summary>Pure penalty</summary>
        PurePenalty = 1,
        /// <summary>MPC</summary>
        Mpc = 2,
        /// <summary>Lagrange</summary>
        Lagrange = 3,
        /// <summary>Beam</summary>
        Beam = 4,
        /// <summary>Pure Lagrange</summary>
        PureLagrange = 5,
        /// <summary>Program controlled</summary>
        ProgramControlled = 6,
        Beam_Contact = Beam,
        Contact_Constraint = Mpc,
    }

    /// <summary>Contact type</summary>
    public enum ContactTypeEnum
    {
        /// <summary>Unknown</summary>
        Unknown = 0,
        /// <summary>Bonded</summary>
        Bonded = 1,
        /// <summary>Frictionless</summary>
        Frictionless = 2,
        /// <summary>Frictional</summary>
        Frictional = 3,
        /// <summary>Rough</summary>
        Rough = 4,
        /// <summary>No separation</summary>
        NoSeparation = 5,
        /// <summary>Spot weld</summary>
        SpotWeld = 6,
        /// <summary>General weld</summary>
        GeneralWeld = 7,
        /// <summary>No separation sliding</summary>
        NoSeparationSliding = 8,
        /// <summary>Bonded initial</summary>
        BondedInitial = 9,
        /// <summary>Reinforcement</summary>
        Reinforcement = 10,
        /// <summary>Forced frictional sliding</summary>
        ForcedFrictionalSliding = 11,
        BodyInteraction_GeneralizedJoint,
        BodyInteraction_Joint,
        BondedAutomatic,
        BondedNoSeparation,
        ContactSurface,
        ForceBased,
        GENERAL_CONTACT,
        MPC,
        RSurface,
        RigidBody,
        TargetSurface,
        ContactTypeBonded = Bonded,
        ContactTypeFrictionless = Frictionless,
        NoSeparation_NS = NoSeparation,
        Rough_NS = Rough,
        Spotweld = SpotWeld,
    }

    /// <summary>Indicates the type of distributed mass</summary>
    public enum DistributedMassTypeEnum
    {
        /// <summary>Type unknown</summary>
        Unknown = -1,
        /// <summary>Specified mass</summary>
        TotalMass = 0,
        /// <summary>Mass per unit area</summary>
        MassPerUnitArea = 1,
        Total = TotalMass,
        PerUnitArea = MassPerUnitArea,
    }

    /// <summary>Dual connection scoping type</summary>
    public enum DualConnectionScopingType
    {
        /// <summary>Body to body scoping</summary>
        BodyToBody = 0,
        /// <summary>Body to ground scoping</summary>
        BodyToGround = 1,
        Body = BodyToBody,
    }
    /// <summary>Enum defining the scoping behavior for the boundary condition</summary>
    public enum ExternalLoadScopingType
    {
        /// <summary>Boundary condition is applied to elements</summary>
        Element=0,
        /// <summary>Boundary condition is applied to nodes</summary>
        Node=1,
        Mechanical,
        Mesh,
    }

    /// <summary>External Load Stepping Type</summary>
    public enum ExternalLoadSteppingTypeEnum
    {
        /// <summary>Program Controlled</summary>
        ProgramControlled = 0,
        /// <summary>Ramped</summary>
        Ramped = 1,
        /// <summary>Stepped</summary>
        Stepped = 2,
        /// <summary>Not Used</summary>
        NotUsed = 3,
        LinearyInterpolate,
        StepFunction,
        RampedData = Ramped,
        SteppedData = Stepped,
    }
    /// <summary>External Load Type</summary>
    public enum ExternalLoadTypeEnum
    {
        /// <summary>Pressure</summary>
        Pressure=0,
        /// <summary>Temperature</summary>
        Temperature=1,
        /// <summary>Convection Coefficient</summary>
        ConvectionCoefficient=2,
        /// <summary>Thermal Condition</summary>
        ThermalCondition=3,
        /// <summary>EMag Condition</summary>
        EmagCondition=4,
        /// <summary>Undefined</summary>
        Undefined=5,
        /// <summary>Thickness</summary>
        Thickness=6,
        /// <summary>Heat Flux</summary>
        HeatFlux=7,
        /// <summary>Force Density</summary>
        ForceDensity=8,
        /// <summary>Orientation</summary>
        ElementOrientation=9,
        /// <summary>Weave Angle</summary>
        YarnAngle=10,
        /// <summary>Weft to warp thread ratio</summary>
        WarpWeftRatio=11,
        /// <summary>Fraction of fiber volume</summary>
        FiberRatio=12,
        /// <summary>Surface Force</summary>
        SurfaceForceDensity=13,
        /// <summary>Displacement</summary>
        Displacement=14,
        /// <summary>Force</summary>
        Force=15,
        /// <summary>Velocity</summary>
        Velocity=16,
        /// <summary>Stress</summary>
        Stress=19,
        /// <summary>Strain</summary>
        Strain=20,
        /// <summary>metal fraction</summary>
        MetalFraction=26,
        /// <summary>Remote Force and moment</summary>
        RemoteForceMoment=27,
        Convection = ConvectionCoefficient,
    }

    /// <summary>FormulationTypeEnum</summary>
    public enum FormulationTypeEnum
    {
        /// <summary>Unknown</summary>
        Unknown = 0,
        /// <summary>Displacement</summary>
        Displacement = 1,
        /// <summary>MixedDisplacementAndPressure</summary>
        MixedDisplacementAndPressure = 2,
        /// <summary>BBar</summary>
        BBar = 3,
        /// <summary>EnhancedStrain</summary>
        EnhancedStrain = 4,
        /// <summary>ProgramControlled</summary>
        ProgramControlled = 5
    }
    /// <summary>Geometry selection category: model geometry, named selection or remote point.</summary>
    public enum GeometrySelectionTypeEnum
    {
        /// <summary>Unknown</summary>
        Unknown = 0,
        /// <summary>Model geometry.</summary>
        GeometrySelection = 1,
        /// <summary>Named selection</summary>
        NamedSelection = 2,
        /// <summary>Remote point.</summary>
        RemotePoint = 3,
        MeshVertex,
        RemotePointScoping,
    }
}
