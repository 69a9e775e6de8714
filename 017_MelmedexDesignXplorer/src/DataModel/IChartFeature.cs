namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Graphics.Controller;
    using System.Collections.Generic;
    using System.Linq;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Utilities.FormatWriter;

    /// <summary>
    /// IChartFeature
    /// </summary>
    public interface IChartFeature
    {
        /// <summary>
        /// Initialize the chart. Indicate if the number of rows may have changed.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="model">The model of DesignSet map.</param>
        void Create(IFullContext context, DataReference model);

        /// <summary>
        /// list of modified properties of the parameter's reference
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="modifiedProperties">The modified properties list as provided by the parameter data change..</param>
        void Update(IFullContext context, List<string> modifiedProperties);

        /// <summary>
        /// Clean it
        /// </summary>
        /// <param name="context">Command context.</param>
        void Clean(IFullContext context);

        /// <summary>
        /// Update the properties with an existing chart.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="sourceChart">The source chart.</param>
        void DuplicateProperties(IFullContext context, DataReference sourceChart);

        /// <summary>
        /// Enables/disables a parameter. This overload allows disabling all parameters even if that's not allowed.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="parameter">The parameter to change.</param>
        /// <param name="isEnabled">Whether the parameter should be enabled <c>true</c> or disabled.</param>
        /// <returns>Whether the value was changed.</returns>
        bool SetParameterEnabled(IFullContext context, DataReference parameter, bool isEnabled);

        /// <summary>
        /// Enables/disables the multiple parameters specified. This overload allows disabling all parameters even if that's not allowed.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="parameters">The parameters to change.</param>
        /// <param name="isEnabled">Whether the parameters should be enabled <c>true</c> or disabled.</param>
        /// <returns>Whether the value was changed.</returns>
        bool SetParametersEnabled(IFullContext context, IEnumerable<DataReference> parameters, bool isEnabled);

        /// <summary>
        /// Enables/disables the multiple parameters specified. This overload allows disabling all parameters even if that's not allowed.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="isEnabled">Whether the parameters should be enabled or disabled.</param>
        /// <returns>Whether the value was changed.</returns>
        bool SetAllParametersEnabled(IFullContext context, bool isEnabled);

        /// <summary>
        /// Returns <c>true</c> if all parameters are enabled.
        /// </summary>
        bool AllParametersAreEnabled { get; }

        /// <summary>
        /// Returns <c>true</c> if all variables are enabled.
        /// </summary>
        bool AllVariablesAreEnabled { get; }

        /// <summary>
        /// Enables/disables a variable.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="variable">The variable to change.</param>
        /// <param name="isEnabled">Whether the variable should be enabled <c>true</c> or disabled.</param>
        /// <returns>Whether the value was changed.</returns>
        bool SetVariableEnabled(IFullContext context, DataReference variable, bool isEnabled);

        /// <summary>
        /// Enables/disables the multiple variables specified.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="variables">The variables to change.</param>
        /// <param name="isEnabled">Whether the variables should be enabled <c>true</c> or disabled.</param>
        /// <returns>Whether the value was changed.</returns>
        bool SetVariablesEnabled(IFullContext context, IEnumerable<DataReference> variables, bool isEnabled);

        /// <summary>
        /// Deletes the data associated with this chart that is no longer needed.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <returns>The list of deleted objects.</returns>
        IEnumerable<DataObject> Delete(IFullContext context);

        /// <summary>
        /// Gets the chart axis qualifiers.
        /// </summary>
        /// <returns>Returns an ICollection of chart axis qualifiers.</returns>
        IEnumerable<VariableQualifier> GetVariableQualifiers();

        /// <summary>
        /// Exports the chart data to a format suitable for writing to a file.
        /// </summary>
        /// <param name="context">A query context in which the operation can execute.</param>
        /// <returns>Returns an IEnumerable of LineFields that represent all chart data.</returns>
        IEnumerable<LineFields> ExportData(IQueryContext context);

        /// <summary>
        /// Remove parameter from enabled list.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>true if the parameter was removed or false otherwise.</returns>
        bool RemoveFromParameterEnabledList(DataReference parameter);
    }

}
