#region Using Directives
using System;
using System.Collections.Generic;
using System.Timers;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.DesignXplorer.DataModel;
#endregion

namespace Melmedex.DesignXplorer.Queries
{
	/// <summary>
	/// Journaling records this query as a method on an InputParameter entity, which is the form
	/// shown in the example below.
	/// </summary>
	[DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "InputParameter", "GetCustomParameterDefinition")]
	[QueryAttribute("GetCustomParameterDefinition", Namespace = "Parameters", Exposure = ExposureLevel.Unspecified)]
	/// <summary> 
	/// Get the DataReference of a CustomParameterProperties entity associated with an Input Parameter.
	/// An exception is thrown if the entity is not found. 
	/// </summary> 
	/// <example>
	/// <para>
	/// The following example shows how the user can get a CustomParameterProperties.
	/// </para>
	/// <code>
	///     system1 = GetSystem(Name="DOP")
	///     optimization1 = system1.GetContainer(ComponentName="Optimization")
	///     optimizationModel1 = optimization1.GetModel()
	///     inputParameter1 = optimizationModel1.GetParameter(Name="P1")
	///     customParameterDefinition1 = inputParameter1.GetCustomParameterDefinition(ExtensionName="UncertaintyParameterDefiniton@PythonOptimizer")
	///     customParameterDefinition1.Distribution = "Triangular"
	/// </code>
	/// </example>
	public class GetCustomParameterDefinitionQuery : Melmedex.Core.Commands.IQuery
	{
		#region Parameters

		/// <summary>
		/// Parameter.
		/// </summary>
		[ParameterAttribute]
		public DataReference Parameter;

		/// <summary>
		/// Extension's Name.
		/// </summary>
		[ParameterAttribute]
		public string ExtensionName;

		/// <summary>
		/// The DataReference of the CustomParameterProperties.
		/// </summary>
		[ParameterAttribute(IsReturnValue = true, ReturnValueVariableName = "customParameterDefinition")]
		public Output<DataReference> CustomParameterDefinition;

		#endregion

		#region IQuery Members

		/// <summary> 
		/// Runs the CustomParameterProperties query
		/// </summary>
		public void Execute(Melmedex.Core.Commands.IQueryContext context)
		{
			List<DataReference> customParameterDefinitions;
			// The definition list is read under the container's read lock. The lock is released
			// before the entries are bound, so only the read of the list itself is guarded.
			using (context.ContainerReadLock(Parameter.Container))
			{
				customParameterDefinitions = (List<DataReference>)context.Project.GetProperty(Parameter, "CustomDefinitionList");
			}

			foreach (DataReference customParameterDefinitionRef in customParameterDefinitions)
			{
				CustomParameterPropertiesDataObject customParameterDefinition = context.Project.TryBind<CustomParameterPropertiesDataObject>(customParameterDefinitionRef);
				// Matching is an exact, case-sensitive string comparison with the full extension
				// object name, so a short or differently cased name never matches. The first
				// definition that matches wins, and any later duplicates are ignored.
				if(customParameterDefinition.ExtensionObjectFullName == this.ExtensionName)
				{
					// The first match ends the query here. Execution reaches the exception below
					// only when no entry matches, and that includes an empty list.
					Output.SetIfNotNull<DataReference>(CustomParameterDefinition, customParameterDefinitionRef);
					return;
				}
			}
			// The error names both the requested extension and the parameter, so a caller can tell
			// which lookup failed.
			throw new System.ArgumentException(Message.Format("Custom Parameter Definition {0} not found in Input Parameter {1}.", new object[] { ExtensionName, Parameter.Name }));
		}

		#endregion
	}
}
