using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.KeyWords.Part;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// LsDyna Solver Data interface.
    /// </summary>
    public interface ILSDynaSolverData : ISolverData
    {
        /// <summary>
        /// Get if the current Domain contains Dynamic Relaxation.
        /// </summary>
        bool ContainsDynamicRelaxation { get; }

        /// <summary>
        /// Gets the unit system needed for Ls Dyna solver.
        /// </summary>
        /// <returns>The solver unit system string separating the units with hyphens.</returns>
        string GetSolverUnitSystem();

        /// <summary>
        /// Overall part incremental index.
        /// </summary>
        /// <returns>New part Id.</returns>
        long GetNewPartId();

        /// <summary>
        /// Overall curve/tabluare values/plot incremental index.
        /// </summary>
        /// <returns>New curve Id.</returns>
        ulong GetNewCurveId();

        /// <summary>
        /// Overall spatial incremental index.
        /// </summary>
        /// <returns>New vector Id.</returns>
        ulong GetNewVectorId();

        /// <summary>
        /// Gets the end time in the Analysis Settings.
        /// </summary>
        /// <returns>The end time.</returns>
        double GetEndTime();

        /// <summary>
        /// Gets the new contact keyword.
        /// </summary>
        /// <returns>The new contact keyword.</returns>
        IKeyWord GetNewContact();

        /// <summary>
        /// Passes user-defined integration data for one body. Cells and nodes are keyed by uint
        /// identifiers, and each node holds a double array. The unit system string states the units
        /// those numbers are in.
        /// </summary>
        void SetUserDefinedIntegration(int bodyId, Dictionary<uint, List<int>> cells, Dictionary<uint, double[]> nodes, string unitSystem);
        
        /// <summary>
        /// Creation of a new LS DYNA Part key word.
        /// </summary>
        /// <param name="partId">New identifier for the part.</param>
        /// <returns>The newly created Part.</returns>
        Part CreateNewPart(long partId);

        /// <summary>
        /// Creation of a material key word.
        /// </summary>
        /// <param name="materialClass">The material from EngineeringData catalog.</param>
        /// <param name="materialType">The specific LS DYNA type (Hyperelastic, elastic etc...)</param>
        /// <param name="materialId">Overall material incremental index.</param>
        /// <returns>A key word defining the material.</returns>
        IMaterialKeyWord CreateMaterial(IMaterial materialClass, string materialType, long materialId);

        /// <summary>
        /// Creation of a material key word.
        /// </summary>
        /// <param name="materialClass">The material from Melmedex EngineeringData catalog.</param>
        /// <param name="materialId">Overall material incremental index.</param>
        /// <returns>A key word defining the material.</returns>
        IMaterialKeyWord CreateMaterial(IMaterial materialClass, long materialId);

        /// <summary>
        /// Creation of a section key word.
        /// </summary>
        /// <param name="sectionName">The section name.</param>
        /// <param name="secId">Overall section incremental index.</param>
        /// <param name="elform">The LS DYNA formulation index.</param>
        IKeyWord CreateSection(string sectionName, long secId, long elform);

        /// <summary>
        /// Creates a new element key word for the given element type name.
        /// </summary>
        IKeyWord CreateNewElement(string elementType);

        /// <summary>
        /// Returns a component string for the selection. The set identifier comes back through
        /// nsid, which is always assigned because it is an out parameter.
        /// </summary>
        string GetComponent(ISelectionInfo info, out int nsid);

        /// <summary>
        /// Gets the named selection LSDYNA id set by the workbench user.
        /// </summary>
        /// <param name="namedSelection">The Named selection.</param>
        /// <returns>The named selection LSDYNA id.</returns>
        int GetNamedSelectionLSDYNAId(ISelectionInfo namedSelection);
    }
}
