// Stand-in of the Simulation editor's remoting contract Melviren.Simulation.RemoteItf (outside code), written from its callers.
using System;

namespace Melviren.Simulation.RemoteItf
{
    /// <summary>The editor's unit systems.</summary>
    public enum UnitSystemType
    {
        Unknown,
        MMKS,
        CGS,
        NMM,
        MIBFT,
        MIBPS,
        TONNEMMSE,
        DAT,
        UMKS,
        cmks,
        MCMKS,
        BFT,
        BIN,
        BSAE
    }

    /// <summary>The class ids of the editor's tree objects, as its state-change events carry them.</summary>
    public enum DSCLSID : uint
    {
        ROOT = 1,
        PART,
        PROTOTYPE,
        BODYGROUP,
        COMPONENT,
        COORD_SYSTEM,
        COORD_SYS_GROUP,
        NAMED_SEL_GROUP,
        NAMED_SUPPRESS_GROUP,
        FACEGROUP,
        EDGEGROUP,
        VERTEXGROUP,
        CON_MODELING_TOOL,
        CONTACT_REGION,
        CONTACT_MATCH_GROUP,
        CONTACT_MATCH,
        REFERENCE_FEATURE,
        ANALYSIS_SWITCH,
        MESH_CONNECTION_GROUP,
        MESH_CONNECTION,
        NODE_MERGE_GROUP,
        NODE_MERGE,
        CYCLIC_REGION,
        DSC_BODY_TES_BODY,
        DSC_DOCUMENT_COLLECTION_MESHING_DOCUMENT,
        DSC_DOCUMENT_COLLECTION_MODELING_DOCUMENT,
        DSC_DOCUMENT_MODELING,
        PERIODIC_REGION,
        SYMMETRY,
        SYMMETRY_REGION
    }

    /// <summary>An imported load group the editor deleted.</summary>
    [Serializable]
    public class ExternalLoadGroupDeletedEventArgs : EventArgs
    {
        public int EnvironmentId;
        public int ExternalLoadGroupId;
        public string ExternalDataIdentifier;
        public bool OnAfterErase;
    }

    /// <summary>An environment the editor duplicated.</summary>
    [Serializable]
    public class EnvironmentDuplicatedEventArgs : EventArgs
    {
        public int EnvironmentId;
        public bool DuplicateWithoutResults;
    }
}
