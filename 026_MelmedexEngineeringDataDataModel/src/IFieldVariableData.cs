using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Interface for a single variable in Solver Data.
    /// </summary>
    public interface IFieldVariableData
    {
        /// <summary>
        /// Variable name.
        /// </summary>
        string VariableName { get; }

        /// <summary>
        /// Quantity Type.
        /// </summary>
        string QuantityType { get; }

        /// <summary>
        /// Unit of this variable.
        /// </summary>
        string Unit { get; set; }

        /// <summary>
        /// Data to be exported to Solver.
        /// </summary>
        double Data { get; set; }

        /// <summary>
        /// Minimum value to be exported (optional).
        /// </summary>
        double LowerLimit { get; set; }

        /// <summary>
        /// Maximum value to be exported (optional).
        /// </summary>
        double UpperLimit { get; set; }
    }

    /// <summary>
    /// Interface for multiple variables in Solver Data.
    /// </summary>
    public interface IFieldVariableDataManager : IFieldVariableData
    {
        /// <summary>
        /// List of registered field variables.
        /// </summary>
        List<FieldVariableClass> FieldVariables { get; }

        /// <summary>
        /// Remove data from a field variable.
        /// </summary>
        /// <param name="usage">FieldVariable.</param>
        /// <returns>True if the variable was successfully removed.</returns>
        bool RemoveData(FieldVariableClass usage);

        /// <summary>
        /// Add data to a field variable.
        /// </summary>
        /// <param name="usage">FieldVariable.</param>
        void AddData(FieldVariableClass usage);

        /// <summary>
        /// String representation of the data without units.
        /// </summary>
        string DataString { get; set; }

        /// <summary>
        /// String representation of the lower limit without units.
        /// </summary>
        string LowerLimitString { get; set; }

        /// <summary>
        /// String representation of the upper limit without units.
        /// </summary>
        string UpperLimitString { get; set; }
    }
}
