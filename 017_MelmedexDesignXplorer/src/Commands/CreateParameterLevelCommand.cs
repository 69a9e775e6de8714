using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Kept only for scripts that still call CreateParameterLevel; new callers should use
    /// CreateParameterLevels, which does the actual work.
    /// </summary>
    [Obsolete("use the command CreateParameterLevels instead")]
    [Command("CreateParameterLevel", Namespace = "Parameters", Exposure = ExposureLevel.Core)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "InputParameter", "AddLevel")]
    public class CreateParameterLevelCommand : ICommand
    {
        #region Parameters

        /// <summary>
        /// DataReference of the parameter.
        /// </summary>
        [Parameter]
        public DataReference Parameter;

        /// <summary>
        /// Value of the level.
        /// </summary>
        [Parameter]
        public string Value;

        #endregion

        #region Execute

        /// <summary>
        /// <summary>
        /// Creates a new parameter level. 
        /// Supports only discrete levels.
        /// </summary>
        /// <example>
        /// <para>
        /// The following example shows how to create a new parameter level. 
        /// A state associated to the input parameter is required. The same parameter can be retrieved via the axis, 
        /// created with parameter.CreateLevelAxis(). 
        /// </para>
        /// <code>
        ///     fractional_doe = system.CreateAndPlaceSystem(TemplateDisplayName="MELMEDEX Fractional Experimental Design")
        ///     doe_cmp = fractional_doe.GetContainer(ComponentName="Design of Experiments")
        ///     doe_model = doe_cmp.GetModel()
        ///     state = doe_model.GetDesignCollection(Name="1")
        /// 
        ///     input = doe_model.GetInputParameter(Name="P7 - u2")
        ///     par = Quantity(2, "mm")
        ///     input.CreateLevelAxis(Parameter = state.ToDataReference(), Value= par)
        ///     pcolor = input.GetAxesColors(Value = state.ToDataReference())
        /// 
        ///     pcolor.level_colors[0] = Color(1, 0, 0, 1)
        ///     pcolor.level_colors[1] = Color(0, 1, 0, 1)
        ///     samples = doe_model.GetDesignPoints()
        ///     samples[0].FindReplace(OldValue="2mm", NewValue="3mm", IncludeFinishedSamples=True)
        ///     samples[1].FindReplace(OldValue="2mm", NewValue="5mm", IncludeFinishedSamples=True)
        ///     samples[2].FindReplace(OldValue="2mm", NewValue="3mm", IncludeFinishedSamples=True)
        /// 
        ///     par30 = Quantity(30, "mm")
        ///     samples[0].FindReplace(OldValue="30mm", NewValue="35mm", IncludeFinishedSamples=True)
        ///     samples[3].FindReplace(OldValue="30mm", NewValue="40mm", IncludeFinishedSamples=True)
        /// 
        ///     state_2 = doe_model.GetDesignCollection(Name="2")
        ///     param = state_2.ToDataReference()
        ///  
        ///     input.CreateLevelAxis(Parameter=param, Value=par30)
        ///     pcolor1 = input.GetAxesColors(Value=param)
        ///     pcolor1.level_colors[0] = Color(0, 0, 1, 1)
        ///     pcolor1.level_colors[1] = Color(1, 0, 1, 1)
        /// </code>
        /// </example>
        /// </summary>
        [Obsolete("use the command CreateParameterLevels instead")]
        public void Execute(IFullContext context)
        {
            // The single value becomes a one-element list so that one level goes through the same
            // path as several; a null Value is passed on as a null entry.
            var parameterLevelValues = new List<string> {Value};
            // The final false is passed unchanged to the multi-level command, so this command
            // behaves as CreateParameterLevels with one value and that argument false, and it
            // returns only once that command has finished.
            CreateParameterLevelsCommand.InvokeAndWait(context, Parameter, parameterLevelValues, false);
        }
        #endregion
    }
}
