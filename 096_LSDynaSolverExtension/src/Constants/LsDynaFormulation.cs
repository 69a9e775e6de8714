namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// LSDynaSolver formulation.
    /// </summary>
    public enum LsDynaFormulation
    {
        /// <summary>
        /// Null Formulation.
        /// </summary>
        [Description("Unknown")]
        NullFormulation = 0,

        /// <summary>
        /// Hughes-Liu beam with cross section integration.
        /// </summary>
        [Description("Hughes-Liu With Cross Section Integration")]
        BeamHughesLiu = 1,

        /// <summary>
        /// Belytschko-schwer resultant beam.
        /// </summary>
        [Description("Belytschko-Schwer Resultant Beam")]
        BeamBelytschkoSchwerResultant = 2,

        /// <summary>
        /// Truss.
        /// </summary>
        [Description("Truss")]
        BeamTruss = 3,

        /// <summary>
        /// Belytschko-Schwer Full Cross Section Integration.
        /// </summary>
        [Description("Belytschko-Schwer Full Cross Section Integration,")]
        BeamBelytschkoSchwerFullCrossSection = 4,

        /// <summary>
        /// Belytschko-Schwer Tubular.
        /// </summary>
        [Description("Belytschko-Schwer Tubular Beam with Cross Section Integration")]
        BeamBelytschkoSchwerTubular = 5,

        /// <summary>
        /// Discrete Beam/Cable.
        /// </summary>
        [Description("Discrete Beam/Cable,")]
        BeamDiscrete = 6,

        /// <summary>
        /// 2D Plane.
        /// </summary>
        [Description("2D Plane Strain Shell Element")]
        Beam2DPlainStrainShell = 7,

        /// <summary>
        /// 2D Axisymmetric Volume Weighted.
        /// </summary>
        [Description("2D Axisymmetric Volume Weighted Shell Element")]
        Beam2DAxisymmetric = 8,

        /// <summary>
        /// Beam SpotWeld.
        /// </summary>
        [Description("Spotweld Beam,")]
        BeamSpotWeld = 9,

        /// <summary>
        /// Integrated warped beam.
        /// </summary>
        [Description("Integrated warped Beam")]
        BeamIntegratedWarped = 10,

        /// <summary>
        /// Resultant warped beam.
        /// </summary>
        [Description("Resultant Warped Beam")]
        BeamResultantWarped = 11,

        /// <summary>
        /// Translation Spring/damper.
        /// </summary>
        [Description("Translational Spring/Damper")]
        DiscreteTranslational = 12,

        /// <summary>
        /// Torsional Spring/damper.
        /// </summary>
        [Description("Torsional Spring/Damper")]
        DiscreteTorsional = 13,

        /// <summary>
        /// Hughes-Liu.
        /// </summary>
        [Description("Hughes-Liu")]
        ShellHughesLiu = 14,

        /// <summary>
        /// Belytscho-Tsay.
        /// </summary>
        [Description("Belytschko-Tsay")]
        ShellBelytschkoTsay = 15,

        /// <summary>
        /// BCIZ Triangular Shell.
        /// </summary>
        [Description("BCIZ Triangular Shell")]
        ShellBcizTriangular = 16,

        /// <summary>
        /// C0 triangular shell.
        /// </summary>
        [Description("C0 Triangular Shell")]
        ShellC0Triangular = 17,

        /// <summary>
        /// Belytschko-Tsay membrane.
        /// </summary>
        [Description("Belytschko-Tsay membrane")]
        ShellBelytschkoTsayMembrane = 18,

        /// <summary>
        /// S/R Hughes-Liu.
        /// </summary>
        [Description("S/R Hughes-Liu")]
        ShellSrHughesLiu = 19,

        /// <summary>
        /// S/R Co-Rotational Hughes-Liu.
        /// </summary>
        [Description("S/R Co-Rotational Hughes-Liu")]
        ShellSrCorotationalHughesLiu = 20,

        /// <summary>
        /// Belytschko Leviathan.
        /// </summary>
        [Description("Belytschko-Leviathan Shell")]
        ShellBelytschkoLeviathan = 21,

        /// <summary>
        /// Fully Integrated Belytschko-Tsay.
        /// </summary>
        [Description("Fully Integrated Belytschko-Tsay Membrane")]
        ShellFullyIntegratedBelytschkoTsayMembrane = 22,

        /// <summary>
        /// Belytschko Wong Chiang.
        /// </summary>
        [Description("Belytschko-Wong-Chiang")]
        ShellBelytschkoWongChiang = 23,

        /// <summary>
        /// Fast Co-Rotational Hughes Liu.
        /// </summary>
        [Description("Fast (Co-Rotational) Hughes-Liu")]
        ShellFastHughesLiu = 24,

        /// <summary>
        /// Plane stress (x-y).
        /// </summary>
        [Description("Plane Stress (x-y plane)")]
        ShellPlaneStress = 25,

        /// <summary>
        /// Plane Strain (x-y).
        /// </summary>
        [Description("Plane Strain (x-y plane)")]
        ShellPlaneStrain = 26,

        /// <summary>
        /// Axisymmetric area weighted.
        /// </summary>
        [Description("Axisymmetric Solid - Area Weighted")]
        ShellAreaWeightedAxisymmetric = 27,

        /// <summary>
        /// Axisymmetric volume weightede.
        /// </summary>
        [Description("Axisymmetric Solid - Volume Weighted")]
        ShellVolumeWeightedAxisymmetric = 28,

        /// <summary>
        /// Fully Integrated.
        /// </summary>
        [Description("Fully Integrated Shell Element")]
        ShellFullyIntegrated = 29,

        /// <summary>
        /// DTK integration.
        /// </summary>
        [Description("Fully Integrated DKT, Triangular Shell Element")]
        ShellFullyIntegratedDkt = 30,

        /// <summary>
        /// Fully integrated DK.
        /// </summary>
        [Description("Fully Integrated Linear DK Quadrilateral/Triangular Shell")]
        ShellFullyIntegratedDk = 31,

        /// <summary>
        /// Fully Integrated linear shell.
        /// </summary>
        [Description("Fully Integrated Linear Assumed strain C0 Shell")]
        ShellFullyIntegratedLinear = 32,

        /// <summary>
        /// Fully integrated linear shell (5 DOF).
        /// </summary>
        [Description("Fully integrated linear assumed strain C0 shell (5 DOF)")]
        ShellFullyIntegratedLinear5Dof = 33,

        /// <summary>
        /// Linear Shear Panel.
        /// </summary>
        [Description("Linear Shear Panel Element")]
        ShellLinearShearPanel = 34,

        /// <summary>
        /// 8 nodes quadratic shell.
        /// </summary>
        [Description("8-node Quadratic Quadrilateral Shell")]
        Shell8NodeQuadratic = 35,

        /// <summary>
        /// 6 nodes quadratic shell.
        /// </summary>
        [Description("6-node Quadratic Triangular Shell")]
        Shell6NodeQuadratic = 36,

        /// <summary>
        /// Belytschko stretch shell.
        /// </summary>
        [Description("Belytschko-Tsay Shell with Thickness Stretch")]
        ShellBelytschkoTsayStretch = 37,

        /// <summary>
        /// Fully integrated stretch shell.
        /// </summary>
        [Description("Fully Integrated Shell with Thickness Stretch")]
        ShellFullyIntegratedStretch = 38,

        /// <summary>
        /// C0 triangular shell with thickness stretch.
        /// </summary>
        [Description("C0 Triangular Shell with Thickness Stretch")]
        ShellC0TriangularStretch = 39,

        /// <summary>
        /// Mesh-Free plane strain.
        /// </summary>
        [Description("Mesh-Free Plane Strain Formulation")]
        ShellMeshFreePlaneStrain = 40,

        /// <summary>
        /// Mesh-Free axisymmetric solid.
        /// </summary>
        [Description("Mesh-Free Axisymmetric Solid Formulation")]
        ShellMeshFreeAxisymmetric = 41,

        /// <summary>
        /// Shell simplified linear.
        /// </summary>
        [Description("Simplified Linear Element")]
        ShellSimplifiedLinear = 42,

        /// <summary>
        /// Solid point corotational.
        /// </summary>
        [Description("1 Point Corotational")]
        SolidPointCorotational = 43,

        /// <summary>
        /// Solid element constant stress.
        /// </summary>
        [Description("Constant Stress Solid Element")]
        SolidConstantStress = 44,

        /// <summary>
        /// Fully integrated S/R solid.
        /// </summary>
        [Description("Fully Integrated S/R Solid")]
        SolidFullyIntegratedSr = 45,

        /// <summary>
        /// Solid quadratic 8 nodes with rotation.
        /// </summary>
        [Description("Fully Integrated Quadratic 8 node Element with Nodal Rotations")]
        SolidFullyIntegratedQuadratic = 46,

        /// <summary>
        /// Solid Tetrahedron.
        /// </summary>
        [Description("S/R Quadratic Tetrahedron")]
        SolidSrTetrahedron = 47,

        /// <summary>
        /// solid 1 point ALE.
        /// </summary>
        [Description("1 point ALE")]
        SolidAle = 48,

        /// <summary>
        /// Solid 1 point Eulerian.
        /// </summary>
        [Description("1 point Eulerian")]
        SolidEulerian = 49,

        /// <summary>
        /// Ambient.
        /// </summary>
        [Description("1 point Eulerian ambient")]
        SolidEulerianAmbient = 50,

        /// <summary>
        /// Acoustic.
        /// </summary>
        [Description("Acoustic")]
        SolidAcoustic = 51,

        /// <summary>
        /// Point tetraherdon.
        /// </summary>
        [Description("1 point tetrahedron")]
        SolidPointTetrahedron = 52,

        /// <summary>
        /// Point ALE multi-material.
        /// </summary>
        [Description("1 point ALE Multi-Material Element")]
        SolidALeMultimaterial = 53,

        /// <summary>
        /// Point single integration void.
        /// </summary>
        [Description("1 point Integration with single material and void")]
        SolidSingleMaterial = 54,

        /// <summary>
        /// Pressure tetraherdon.
        /// </summary>
        [Description("1 point Nodal Pressure Tetrahedron")]
        SolidNodalPressureTetrahedron = 55,

        /// <summary>
        /// Acoustic solid element.
        /// </summary>
        [Description("8 point Acoustic")]
        SolidEightPointAcoustic = 56,

        /// <summary>
        /// Pentahedron element 2 points.
        /// </summary>
        [Description("2 point Pentahedron Element")]
        SolidTwoPointPentahedron = 57,

        /// <summary>
        /// 10 noded Tetraherdon.
        /// </summary>
        [Description("4 or 5 point 10-noded Tetrahedron")]
        SolidTenNodeTetrahedron = 58,

        /// <summary>
        /// Ten noded tetraherdon composite.
        /// </summary>
        [Description("10-noded Composite Tetrahedron")]
        SolidTenNodeCompositeTetrahedron = 59,

        /// <summary>
        /// Solid enhanced 8 points.
        /// </summary>
        [Description("8 point Enhanced Strain Solid Element")]
        SolidEightPointEnhancedStrain = 60,

        /// <summary>
        /// Cohesive element 4 points.
        /// </summary>
        [Description("4 point Cohesive Element")]
        SolidFourPointCohesive = 61,

        /// <summary>
        /// Cohesive element 4 points offset.
        /// </summary>
        [Description("4 point Cohesive Element With Offsets")]
        SolidFourPointCohesiveWithOffsets = 62,

        /// <summary>
        /// Solid mesh free.
        /// </summary>
        [Description("Mesh-Free Solid Formulation")]
        SolidMeshFree = 63,

        /// <summary>
        /// Solid simplified linear.
        /// </summary>
        [Description("Simplified Linear Element")]
        SolidSimplifiedLinear = 64,

        /// <summary>
        /// Thickness one integration point.
        /// </summary>
        [Description("One Point Reduced Integration")]
        TShellOnePointReducedIntegration = 65,

        /// <summary>
        /// Thickness reduced integration.
        /// </summary>
        [Description("Selective Reduced 2 x 2 in Plane Integration.")]
        TShellSelectiveReduced = 66,

        /// <summary>
        /// Thick shell assumed strain.
        /// </summary>
        [Description("Assumed strain 2 x 2 in Plane Integration,")]
        TShellAssumedStrain = 67
    }
}
