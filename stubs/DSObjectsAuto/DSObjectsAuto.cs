// Stand-in of the outside interop library Melmedex.Common.Interop.DSObjectsAuto (the Meshing editor's object
// classes and their property ids), written from its callers: the editor reports a changed property by these numbers.
namespace Melmedex.Common.Interop.DSObjectsAuto
{
    public enum DSCLSID
    {
        DSMESHSIZING_CLSID = 1,
        DSSIM_SIMCONTROLSET_CLSID = 2,
        DS_CONTACT_CLSID = 3,
        DS_MATERIAL_CLSID = 4,
        DS_MULTI_BODY_PART_CELL_CLSID = 5,
        ST_PROTOTYPE_CLSID = 6
    }

    public enum kDispId_BodyGroup
    {
        kDispId_BodyNumElementsParam = 1,
        kDispId_BodySelect = 2,
        kDispId_BodyUpdateMethod = 3,
        kDispId_BodyGroupNumberOfChildren,
        kDispId_BodyGroupSelectedFace,
        kDispId_CellZoneType
    }

    public enum kDispId_Component
    {
        kDispId_SimDataRevision = 1,
        kDispId_ComponentCADSummaryAttibutesIndex
    }

    public enum kDispId_ContactRegion
    {
        kDispId_ContactSolverMatrixFormulation = 1,
        kDispId_ContactSolverPinballRegion = 2,
        kDispId_MemberContactController = 3,
        kDispId_MemberContactSolverMatrixFormulation = 4,
        kDispId_MemberPinballController = 5,
        kDispId_MemberSignatureId = 6,
        kDispId_MemberUserContactAlgorithm = 7,
        kDispId_MemberUserContactBehavior = 8,
        kDispId_MemberUserFaceSideAlgorithm = 9,
        kDispId_SignatureId = 10,
        kDispId_Update = 11,
        kDispId_UserAdjustShell = 12,
        kDispId_UserContactAlgorithm = 13,
        kDispId_UserContactBehavior = 14,
        kDispId_UserContactOffset = 15,
        kDispId_UserFaceSideAlgorithm = 16,
        kDispId_UserFaceSideAlgorithmBothFaces = 17,
        kDispId_UserMaterialId = 18,
        kDispId_UserMaterialProperties = 19,
        kDispId_UserRigidBodyHandling = 20,
        kDispId_UserTargetSideAlgorithm = 21,
        kDispId_ContactRegion_AllowAutoPinball,
        kDispId_ContactRegion_AutoDetected,
        kDispId_ContactRegion_ContactBodies,
        kDispId_ContactRegion_ContactEdgeScopeMode,
        kDispId_ContactRegion_ContactFaceScopeMode,
        kDispId_ContactRegion_ContactGeometryCorrection,
        kDispId_ContactRegion_ContactOffset,
        kDispId_ContactRegion_ContactRegion,
        kDispId_ContactRegion_ContactShellFace,
        kDispId_ContactRegion_Enabled,
        kDispId_ContactRegion_FadingContacts,
        kDispId_ContactRegion_ScopingMethod,
        kDispId_ContactRegion_TargetBodies,
        kDispId_ContactRegion_TargetEdgeScopeMode,
        kDispId_ContactRegion_TargetFaceScopeMode,
        kDispId_ContactRegion_TargetGeometryCorrection,
        kDispId_ContactRegion_TargetInitiated,
        kDispId_ContactRegion_TargetOffset,
        kDispId_ContactRegion_TargetRegion,
        kDispId_ContactRegion_TargetShellFace
    }

    public enum kDispId_ProtoType
    {
        kDispId_DiscardAllPR = 1,
        kDispId_DiscardPR = 2,
        kDispId_DoVersion = 3,
        kDispId_Reset = 4,
        kDispId_Update = 5,
        kDispId_ProtoTypeMaterial,
        kDispId_ProtoTypeStructuralThickness,
        kDispId_ProtoTypeTopologyId,
        kDispId_ProtoTypeTopologyMode
    }
}
