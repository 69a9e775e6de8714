// Stand-in of the Simulation editor's remoting contract Melviren.Simulation.RemoteItf (outside code), written from its callers.
using System;
using System.Collections.Generic;

namespace Melviren.Simulation.RemoteItf
{
    /// <summary>The editor stopped an operation the user cancelled.</summary>
    [Serializable]
    public class SimulationCancelException : Exception
    {
        public SimulationCancelException(string message) : base(message)
        {
        }
    }

    /// <summary>A solve the editor asks the add-in to run.</summary>
    [Serializable]
    public class SolveEventArgs : EventArgs
    {
        public string SolveHandlerName;
        public List<int> EnvironmentIds = new List<int>();
    }

    /// <summary>A mesh of the editor whose file was written or changed.</summary>
    [Serializable]
    public class MeshInformationEventArgs : EventArgs
    {
        public int MeshId;
    }

    /// <summary>An editor object whose state changed, and which of its properties.</summary>
    [Serializable]
    public class CellStateChangeEventArgs : EventArgs
    {
        public int DSId;
        public WB2CellType CellType;
        public bool IsDataTransferOnlyChange;
        public bool IsContactToolOnlyChange;
        public List<uint> ObjectCLSIDs = new List<uint>();
        public List<uint> PropertyDISPIDs = new List<uint>();
        public List<uint> ObjectIDs = new List<uint>();
        public List<bool> ObjectSuppressed = new List<bool>();
    }

    /// <summary>A database the editor saved to a temporary file, for the add-in to keep.</summary>
    [Serializable]
    public class TemporaryDatabaseSaveArgs : EventArgs
    {
        public string Filename;
    }

    public enum RefreshDataType
    {
        Geometry,
        Results,
        EngineeringData,
        Material,
        Setup
    }

    [Serializable]
    public class RefreshDataEventArgs : EventArgs
    {
        public int DSId;
        public int FolderDSId;
        public RefreshDataType Type;
    }

    /// <summary>A message the editor shows; in batch mode the add-in keeps it for the cell.</summary>
    [Serializable]
    public class AddMessageEventArgs : EventArgs
    {
        public string Message;
        public MessageLevel Level;
    }

    /// <summary>An editor action about to replace files of a model, which the add-in backs up first.</summary>
    [Serializable]
    public class BeforeActionEventArgs : EventArgs
    {
        public int ObjectID;
        public List<string> FilesToKeep = new List<string>();
        public List<string> AdditionalFilesToBackup = new List<string>();
        public string ContactToolDirectoryName;
    }

    /// <summary>Whether the add-in may call the editor while it is busy, for the duration of a save.</summary>
    [Serializable]
    public class AllowBusyAPICallEventArgs : EventArgs
    {
        public bool AllowBusyAPICall;
    }

    /// <summary>Translation (m) and rotation (degree) of an assembled part, and whether the original is moved.</summary>
    [Serializable]
    public class RigidTransform
    {
        public double[] Translation = new double[3];
        public double[] Rotation = new double[3];
        public bool TransformOriginal;
    }

    public enum ModelAssemblyAlignmentAction
    {
        ModelAssemblyAlignmentActionNone,
        ModelAssemblyAlignmentActionPreview,
        ModelAssemblyAlignmentActionPreviewFullRegen,
        Alignment,
        FreezeInPlace
    }

    /// <summary>Rigid transforms the user set in the editor, by source file.</summary>
    [Serializable]
    public class MeshAssemblyUpdateRigidTransformsEventArgs : EventArgs
    {
        public Dictionary<string, RigidTransform> RigidTransforms = new Dictionary<string, RigidTransform>();
        public ModelAssemblyAlignmentAction AlignmentAction;
    }
}
