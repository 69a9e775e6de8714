// Stand-in of the Simulation editor's remoting contract Melviren.Simulation.RemoteItf (outside code), written from its callers.
using System;
using System.Collections.Generic;

namespace Melviren.Simulation.RemoteItf
{
    /// <summary>The state of an editor object (an environment's solution or results).</summary>
    public enum ObjectState
    {
        NoActivity,
        ClientDoingProcess,
        ReceivedInput,
        ClientProducingResults,
        UpdateFailed,
        CanceledByUserRequest,
        InterruptedByException,
        CalculationsFinished,
        CalculationsInProgress,
        RestartPointsAreUp2Date,
        ClientWaitsForViewingResults,
        ClientGotSolverControl,
        ClientIsViewingResults,
        ClientReceivedExitRequest,
        QueuedServerJob,
        ServerJobFailed,
        ServerJobFinished
    }

    /// <summary>What the add-in hands the editor's solve.</summary>
    [Serializable]
    public class UpdateSolutionInput
    {
    }

    /// <summary>What the editor's solve hands back.</summary>
    [Serializable]
    public class UpdateSolutionOutput
    {
        public string JobId;
    }

    /// <summary>Options of a mesh written as a .cdb file for a static structural result.</summary>
    [Serializable]
    public class StaticCdbOptions
    {
        public string EntityType;
        public string OutputFileName;
        public double ScaleFactor;
        public double Time;
        public string UnitSystem;
    }

    /// <summary>Options of a mesh written as a .cdb file for a mode of a modal result.</summary>
    [Serializable]
    public class ModalCdbOptions
    {
        public string EntityType;
        public string OutputFileName;
        public double ScaleFactor;
        public int mode;
        public string UnitSystem;
    }

    /// <summary>Options of a rigid-body dynamics result written as a .mechdb file.</summary>
    [Serializable]
    public class RBDOptions
    {
        public string EntityType;
        public string OutputFileName;
        public double ScaleFactor;
        public double Time;
        public string UnitSystem;
    }

    /// <summary>A fluid-solid interface of an environment.</summary>
    [Serializable]
    public class FluidSolidInterface
    {
        public string SolverName;
        public string DisplayName;
    }

    /// <summary>How a mesh is converted into a model.</summary>
    [Serializable]
    public class ConversionOptions
    {
        public string TargetUnitSystem;
        public bool CreateGeometry;
        public double ToleranceAngle;
        public double VertexInsertionAngle;
        public bool CreateGeometryFaceComponents;
        public bool CreateGeometryEdgeComponents;
        public bool CreateGeometryVertexComponents;
        public string NodalComponentKey;
        public bool ProcessLineBodies;
        public int AnalysisType;
    }
}
