// Stand-in of the Simulation editor's remoting contract Melviren.Simulation.RemoteItf (outside code), written from its callers.
using System;

namespace Melviren.Simulation.RemoteItf
{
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

    /// <summary>Property ids of the editor's tessellated bodies.</summary>
    public enum DSItfBodyTES : uint
    {
        PID_BODYSUPPRESSED = 1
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

namespace Melviren.Simulation.RemoteItf
{
    using System.Collections.Generic;

    /// <summary>A model of the editor (its id) that an event is about.</summary>
    [Serializable]
    public class ModelInformationEventArgs : EventArgs
    {
        public int ModelId;
    }

    /// <summary>A solve the editor sent to the remote solve manager: the job and the object it solves.</summary>
    [Serializable]
    public class RemoteJobInformationEventArgs : EventArgs
    {
        public int DSId;
        public string JobId;
    }

    /// <summary>A journal the editor asks the add-in's host to run.</summary>
    [Serializable]
    public class WorkbenchJournalExecuteEventArgs : EventArgs
    {
        public string WorkbenchJournal;
    }

    /// <summary>The physics types of an environment changed.</summary>
    [Serializable]
    public class PhysicsTypeModifiedEventArgs : EventArgs
    {
        public int EnvironmentId;
        public List<string> PhysicsTypeColl = new List<string>();
    }

    /// <summary>Rigid transforms the user set in the editor, by source, and what the assembly does with them.</summary>
    [Serializable]
    public class ModelAssemblyUpdateRigidTransformsEventArgs : EventArgs
    {
        public Dictionary<string, RigidTransform> RigidTransforms = new Dictionary<string, RigidTransform>();
        public ModelAssemblyAlignmentAction AlignmentAction;
    }

    /// <summary>Whether an object's model is meant to be used further (the editor's future intent setting).</summary>
    [Serializable]
    public class FutureIntentChangedEventArgs : EventArgs
    {
        public int DSId;
        public bool FutureIntent;
    }

    /// <summary>An environment the user created in the editor.</summary>
    [Serializable]
    public class EnvironmentNewAnalysisEventArgs : EventArgs
    {
        public int EnvironmentId;
        public string AnalysisType;
        public string PhysicsType;
        public string SolverType;
    }

    /// <summary>An operation on the engineering data the user asked for in the editor.</summary>
    [Serializable]
    public class EngineeringDataOperationEventArgs : EventArgs
    {
        public string Operation;
    }

    /// <summary>The CAD materials file the editor wants added to the engineering data.</summary>
    [Serializable]
    public class AddCADMaterialsEventArgs : EventArgs
    {
        public string FileName;
    }
}
