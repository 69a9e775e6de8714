using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using System.Collections.Generic;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Interface for load controller.
    /// </summary>
    public interface IAscii
    {
        /// <summary>
        /// Check if the object is null or empty.
        /// </summary>
        /// <returns>True if null or empty, false otherwise.</returns>
        bool IsNullOrEmpty();

        /// <summary>
        /// Initialization of the load controller.
        /// </summary>
        /// <param name="main">The DynaWorkbench object.</param>
        /// <param name="load">The load.</param>
        /// <param name="loadProperty">The specific load property.</param>
        void Init(IMechanicalExtAPI main, IUserLoad load, ISimProperty loadProperty);

        /// <summary>
        /// Loading of returned values by LS DYNA.
        /// </summary>
        /// <param name="solverFilesDirectory">The Ls-DYNA directory containing results.</param>
        void Load(string solverFilesDirectory);

        /// <summary>
        /// Loading of returned values by LS DYNA.
        /// </summary>
        /// <param name="solverFilesDirectory">The Ls-DYNA directory containing results.</param>
        /// <param name="processingType">Type of solution solved type.</param>
        /// <param name="solver">The solver type options.</param>
        void Load(string solverFilesDirectory, string processingType, IUserSolver solver);

        /// <summary>
        /// Clean all data of the ascii controller.
        /// </summary>
        void Clear();

        /// <summary>
        /// Retrieval of all time values.
        /// </summary>
        /// <returns>List of all time steps.</returns>
        List<double> GetTimeValues();

        /// <summary>
        /// For a given load, retrieval of all returned load values at each time step.
        /// </summary>
        /// <param name="load">The Melmedex.Mechanic load.</param>
        /// <param name="loadProperty">The load property, such as the pressure value, the gravity etc...</param>
        List<double> GetValues(IMechanicalUserLoad load, ISimProperty loadProperty);

        /// <summary>
        /// Retrieval of a string informing on the state and behavior of a load. First, the load must have been registered.
        /// </summary>
        /// <param name="load">The load.</param>
        /// <param name="loadProperty">The load specific item.</param>
        /// <returns>x if error, 1 if generation of table of values has been well-done, 2 if load has not been registered for this scoping, 0 if load has not been activated, 3 if load is in normal state.</returns>
        string GetInfo(IUserLoad load, ISimProperty loadProperty);

        /// <summary>
        /// Retrieval of a string informing on the unit system of a specific item of the load.
        /// </summary>
        /// <param name="load">The load.</param>
        /// <param name="loadProperty">The load specific item.</param>
        /// <returns>The unit string.</returns>
        string GetUnitString(IMechanicalUserLoad load, ISimProperty loadProperty);

        /// <summary>
        /// Retrieval of the load property type (constant, tabular, user defined function or expression) of the ascii controller.
        /// </summary>
        /// <param name="load">The load.</param>
        /// <param name="loadProperty">The specific item.</param>
        /// <returns>The load property type.</returns>
        string GetPropertyType(IUserLoad load, ISimProperty loadProperty);
    }

    /// <summary>
    /// Interface for figure controllers.
    /// </summary>
    public interface IAsciiFigureController
    {
        /// <summary>
        /// Method called when tables of values are cleared.
        /// </summary>
        /// <param name="load">The specific load.</param>
        /// <param name="prop">The specific item of the load.</param>
        void oncleardata(IUserLoad load, ISimProperty prop);

        /// <summary>
        /// Internal method called when tables of values have been generated.
        /// </summary>
        /// <param name="load">The specific load</param>
        /// <param name="prop">The specific item of the load.</param>
        void internalgenerate(IUserLoad load, ISimProperty prop);

        /// <summary>
        /// Method called when tables of values has been generated.
        /// </summary>
        /// <param name="load">The specific load.</param>
        /// <param name="prop">The specific item of the load.</param>
        void ongenerate(IUserLoad load, ISimProperty prop);
    }
}
