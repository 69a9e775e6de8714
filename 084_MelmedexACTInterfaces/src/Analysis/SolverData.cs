using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;
using System;

namespace Melmedex.ACT.Interfaces.Analysis
{
    /// <summary>
    /// Contains the solver enumeration values
    /// </summary>
    [PublishedApplication("Mechanical")]
    [Published]
    public enum SolveTypeEnum
    {
        /// <summary>
        /// The numeric values are explicit and public, so they must never be renumbered. Scripts
        /// and stored data may hold the integer instead of the name.
        /// </summary>
        [Published]
        Unknown = 0,
        /// <summary>
        /// Entries 1 to 8 are the basic physics and solve kinds. Entries 9 and above are the MSUP,
        /// MPRS, SPRS and spectral variants.
        /// </summary>
        [Published]
        Structural = 1,
        [Published]
        Thermal = 2,
        [Published]
        ThermoElectric = 3,
        [Published]
        Eigen = 4,            // Eigen buckling.
        [Published]
        EMag = 5,
        [Published]
        Electric = 6,
        [Published]
        Harmonic = 7,            // Harmonic response.
        [Published]
        Modal = 8,
        [Published]
        MSUPExpansion = 9,       // Expansion of a MSUP Harmonic analysis (Harmonic Synthesis).
        [Published]
        MSUPChartExpansion = 10,          // Expansion of a MSUP Displacement Chart.
        [Published]
        MSUPHarmonic = 11,       // The Harmonic part of a pre-MSUP analysis.
        [Published]
        MSUPHarmonicSFBasedLoadPathDependent = 12,      // Pre-MSUP Analysis using SF Based Load, Path Dependent
        [Published]
        MSUPHarmonicSFBasedLoadLinePressure = 13,      // Pre-MSUP Analysis using SF Based Load, Line Pressure Type
        [Published]
        MSUPHarmonicSFBasedLoadPipePressure = 14,   //Pre-MSUP Analysis using SF Based Load, Pipe Pressure Type
        [Published]
        MSUPHarmonicSFBasedLoadPipePressurePathDependent = 15,   //Pre-MSUP Analysis using SF Based Load, Pipe Pressure Type which is mapped onto the path specified for the base disk
        [Published]
        MSUPHarmonicSFBasedLoad = 16,   //Pre-MSUP Analysis using SF Based Load
        [Published]
        MSUPHarmonicSFBasedLoadReal = 17,   //Real Part of the load at single frequencies Problem
        [Published]
        MSUPHarmonicSFBasedLoadImaginary = 18,   //Imaginary Part of the load at single frequencies Problem
        [Published]
        MSUPHarmonicForceSurfaceX = 19, //Pre-MSUP Analysis using General Surface Loads, X direction
        [Published]
        MSUPHarmonicForceSurfaceY = 20, //Pre-MSUP Analysis using General Surface Loads, Y direction
        /// <summary>
        /// Each Imaginary member is paired with the real member just before it. For example, 21
        /// pairs with 19 for the X direction and 22 with 20 for Y.
        /// </summary>
        [Published]
        MSUPHarmonicForceSurfaceXImaginary = 21, //Pre-MSUP Analysis using General Surface Loads, X direction Imaginary, internal use only
        [Published]
        MSUPHarmonicForceSurfaceYImaginary = 22, //Pre-MSUP Analysis using General Surface Loads, Y direction Imaginary, internal use only
        /// <summary>
        /// Z was added after the X and Y pairs, so the Z real member (23) and its imaginary member
        /// (24) follow 22 instead of sitting next to 19 and 20.
        /// </summary>
        [Published]
        MSUPHarmonicForceSurfaceZ = 23, //Pre-MSUP Analysis using General Surface Loads, Z direction
        [Published]
        MSUPHarmonicForceSurfaceZImaginary = 24, //Pre-MSUP Analysis using General Surface Loads, Z direction Imaginary, internal use only
        [Published]
        MSUPHarmonicVertexFollowElement = 25, //Pre-MSUP Analysis using General Surface Loads, Vertex Follow Element
        [Published]
        MSUPHarmonicVertexFollowElementImaginary = 26, //Pre-MSUP Analysis using General Surface Loads, Vertex Follow Element Imaginary, internal use only
        [Published]
        MSUPHarmonicRemoteLoadX = 27, //Pre-MSUP Analysis using General Surface Loads, Remote Load X
        [Published]
        MSUPHarmonicRemoteLoadXImaginary = 28, //Pre-MSUP Analysis using General Surface Loads, Remote Load X Imaginary, internal use only
        [Published]
        MSUPHarmonicRemoteLoadY = 29, //Pre-MSUP Analysis using General Surface Loads, Remote Load Y
        [Published]
        MSUPHarmonicRemoteLoadYImaginary = 30, //Pre-MSUP Analysis using General Surface Loads, Remote Load Y Imaginary, internal use only
        [Published]
        MSUPHarmonicRemoteLoadZ = 31, //Pre-MSUP Analysis using General Surface Loads, Remote Load Z
        [Published]
        MSUPHarmonicRemoteLoadZImaginary = 32, //Pre-MSUP Analysis using General Surface Loads, Remote Load Z Imaginary, internal use only
        [Published]
        MSUPHarmonicAccelerationX = 33, //Pre-MSUP Analysis using Acceleration Loads, Acceleration X
        [Published]
        MSUPHarmonicAccelerationY = 34, //Pre-MSUP Analysis using Acceleration Loads, Acceleration Y
        [Published]
        MSUPHarmonicAccelerationZ = 35, //Pre-MSUP Analysis using Acceleration Loads, Acceleration Z
        [Published]
        MSUPHarmonicBearingLoad = 36, //Pre-MSUP Analysis using acoustic bearing load
        /// <summary>
        /// The transient pre-MSUP value is 37. It comes after the whole group of harmonic load
        /// variants, 11 to 36.
        /// </summary>
        [Published]
        MSUPTransient = 37,      // The Transient part of a pre-MSUP analysis. 
        /// <summary>
        /// The MPRS and SPRS groups each follow the pattern base, Velocity, Acceleration, as
        /// consecutive values: 38 to 40 and 41 to 43.
        /// </summary>
        [Published]
        MPRS = 38,         // Mode Solver Frequency
        [Published]
        MPRSVelocity = 39,   // Mode Solver Frequency - Velocity Response
        [Published]
        MPRSAcceleration = 40,
        [Published]
        SPRS = 41,            // Spectral Analysis SS
        [Published]
        SPRSVelocity = 42,
        [Published]
        SPRSAcceleration = 43,
        [Published]
        Spectral = 44,            // Spectral Analysis ST
        /// <summary>
        /// This is the highest value at 45. A new member must take 46 or above so that existing
        /// integers keep their meaning.
        /// </summary>
        [Published]
        MSUPHarmonicPreStressed = 45,   // Prestressed MSUP harmonic response analysis
        Transient,
      
    }

    /// <summary>
    /// Interface for Solver Data
    /// </summary>
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    [Published]
    public interface ISolverData
    {
        /// <summary>
        /// Max Element Id of the Mesh
        /// </summary>
        [Published]
        UInt64 MaxElementId { get; }

        /// <summary>
        /// Retrieve the next available element Id 
        /// </summary>
        [Published]
        UInt64 GetNewElementId();

        /// <summary>
        /// Max Node Id of the Mesh
        /// </summary>
        [Published]
        UInt64 MaxNodeId { get; }

        /// <summary>
        /// Retrieve the next available node Id 
        /// </summary>
        [Published]
        UInt64 GetNewNodeId();

        /// <summary>
        /// Max Element Type available
        /// </summary>
        [Published]
        UInt32 MaxElementType { get; }

        /// <summary>
        /// Retrieve the next available element type 
        /// </summary>
        [Published]
        UInt32 GetNewElementType();

        /// <summary>
        /// Current analysis stepnumber
        /// </summary>
        [Published]
        UInt32 CurrentStep { get; }

        /// <summary>
        /// Retrieves the coordinate system Id
        /// </summary>
        [Published]
        string GetCoordinateSystemSolverId(int id);

        /// <summary>
        /// Retrieves the material Id for a given body Id
        /// </summary>
        [Published]
        string GetMaterialSolverId(int bodyId);

        /// <summary>
        /// Retrieves the node Id for a given remote point Id
        /// </summary>
        [Published]
        int GetRemotePointNodeId(int remotePointId);

        /// <summary>
        /// Retrieves the contact Id for a particular contact
        /// </summary>
        [Published]
        string GetContactId(int treeId);

        /// <summary>
        /// Retrieves the contact target Id for a given treeId
        /// </summary>
        [Published]
        string GetContactTargetId(int treeId);


        /// <summary>
        /// The solve kind for the data being written. Each SolveTypeEnum member carries its fixed
        /// integer value.
        /// </summary>
        [Published]
        SolveTypeEnum SolveType { get; }
    }
}
