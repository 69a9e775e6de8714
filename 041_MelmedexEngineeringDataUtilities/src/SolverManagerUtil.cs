/*
 * Translates physics and analysis type names into the solver manager's SolverPhysics and
 * SolverDomain values. Both methods test exact, case-sensitive strings in turn and fall back to a
 * default, so unrecognised, differently cased or null input never throws.
 */
using Melmedex.SolverManager.ServerLib;

namespace Melmedex.EngineeringData.Utilities
{
    internal static class SolverManagerUtil
    {
        internal static SolverPhysics GetSolverPhysicsFromPhysicsTypeString(string physicsType)
        {
            // The physics fallback is SolverPhysics.None, so "structural" in lower case yields
            // None.
            if(physicsType == "Structural")
            {
                return Melmedex.SolverManager.ServerLib.SolverPhysics.Structural;
            }
            if(physicsType == "Electric")
            {
                return Melmedex.SolverManager.ServerLib.SolverPhysics.Electric;
            }
            // "Electromagnetics" maps to Magnetic, while "ThermalElectromagnetics" below combines
            // Thermal with Electric rather than Magnetic.
            if(physicsType == "Electromagnetics")
            {
                return Melmedex.SolverManager.ServerLib.SolverPhysics.Magnetic;
            }
            if(physicsType == "Thermal")
            {
                return Melmedex.SolverManager.ServerLib.SolverPhysics.Thermal;
            }
            if(physicsType == "ThermalElectromagnetics")
            {
                // Combined types are built by bitwise OR of two values, so such a result equals
                // neither single value on its own.
                return Melmedex.SolverManager.ServerLib.SolverPhysics.Thermal | Melmedex.SolverManager.ServerLib.SolverPhysics.Electric;
            }
            if(physicsType == "Fluid")
            {
                return Melmedex.SolverManager.ServerLib.SolverPhysics.Fluid;
            }
            if(physicsType == "Any")
            {
                return Melmedex.SolverManager.ServerLib.SolverPhysics.Any;
            }
            if(physicsType == "Acoustic")
            {
                return Melmedex.SolverManager.ServerLib.SolverPhysics.Acoustic;
            }
            if(physicsType == "StructuralAcoustic")
            {
                return Melmedex.SolverManager.ServerLib.SolverPhysics.Acoustic | Melmedex.SolverManager.ServerLib.SolverPhysics.Structural;
            }
            // Null also reaches this line, since every == test against null is simply false.
            return Melmedex.SolverManager.ServerLib.SolverPhysics.None;
        }

        internal static SolverDomain GetSolverDomainTypeFromAnalysisTypeString(string analysisType)
        {
            // "SteadyState" and "Static" share the Static domain, which is also the fallback at
            // the end, so an unknown analysis type cannot be told apart from a static one by the
            // result.
            if(analysisType == "SteadyState" || analysisType == "Static")
            {
                return Melmedex.SolverManager.ServerLib.SolverDomain.Static;
            }
            if(analysisType == "Harmonic")
            {
                return Melmedex.SolverManager.ServerLib.SolverDomain.Harmonic;
            }
            if(analysisType =="Buckling")
            {
                return Melmedex.SolverManager.ServerLib.SolverDomain.Buckling;
            }
            if(analysisType == "Modal")
            {
                return Melmedex.SolverManager.ServerLib.SolverDomain.Modal;
            }
            if(analysisType == "ResponseSpectrum")
            {
                return Melmedex.SolverManager.ServerLib.SolverDomain.ResponseSpectrum;
            }
            if(analysisType == "ShapeOptimization")
            {
                return Melmedex.SolverManager.ServerLib.SolverDomain.ShapeOptimization;
            }
            if(analysisType == "Transient")
            {
                return Melmedex.SolverManager.ServerLib.SolverDomain.Transient;
            }
            if(analysisType == "RandomVibration")
            {
                return Melmedex.SolverManager.ServerLib.SolverDomain.RandomVibration;
            }
            if(analysisType == "Explicit")
            {
                return Melmedex.SolverManager.ServerLib.SolverDomain.Explicit;
            }
            if(analysisType =="Any")
            {
                // "Any" maps to SolverDomain.All, unlike physics, where "Any" maps to
                // SolverPhysics.Any.
                return Melmedex.SolverManager.ServerLib.SolverDomain.All;
            }
            return Melmedex.SolverManager.ServerLib.SolverDomain.Static;
        }
    }
}
