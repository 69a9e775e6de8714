using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using Melviren.SceneGraph.Nodes;

using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.Rules;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	/// <summary>
	/// The Convergence Chart
	/// </summary>
	[DataEntity("ConvergenceChart", Label = "Convergence Chart", Usage = SpecUsage.DesignPoint, Exposure = default(ExposureLevel), IsDesignPointInvariant=true)]
	public class ConvergenceChartEntity : DataObject
	{
		/// <summary>The entity type's name in the data model.</summary>
		public static class MetaData
		{
			public const string TypeToken = "ConvergenceChart";
		}

		/// <summary>
		/// State of the chart object
		/// </summary>
		[Spec(Exposure = ExposureLevel.Invisible, Default = default(State), Usage = SpecUsage.DesignPoint, IsDesignPointInvariant = true)]
		public State ObjectState;

		/// <summary>
		/// Errors of the chart object
		/// </summary>
		[Spec(Exposure = ExposureLevel.Invisible, Usage = SpecUsage.DesignPoint, IsDesignPointInvariant = true)]
		public Dictionary<string, string> Errors;

		/// <summary>
		/// Warnings of the chart object
		/// </summary>
		[Spec(Exposure = ExposureLevel.Invisible, Usage = SpecUsage.DesignPoint, IsDesignPointInvariant = true)]
		public Dictionary<string, string> Warnings;

		/// <summary>
		/// Convergence chart constructor
		/// </summary>
		public ConvergenceChartEntity(string name, DataObjectContainer container)
			: base(name, container)
		{
			// Starts with an empty set so that members which iterate Variables without a null
			// check work on a new chart.
			this.Variables = new DataReferenceSet(new DataReference[0]);
		}

		/// <summary>
		/// Gets or sets the type of the X axis.
		/// </summary>
		/// <value>
		/// The type of the X axis.
		/// </value>
		[Spec(Default = "Coupling Iteration", Usage = SpecUsage.DesignPoint, IsDesignPointInvariant=true)]
		public string XAxis { get; set; }

		/// <summary>
		/// Variables contained in Convergence Chart
		/// </summary>
		[Spec(Usage = SpecUsage.DesignPoint, IsDesignPointInvariant=true)]
		public DataReferenceSet Variables { get; set; }

		/// <summary>
		/// Gets the chart reference.
		/// </summary>
		/// <value>
		/// The chart reference.
		/// </value>
		[Spec(Exposure = ExposureLevel.Invisible, Usage = SpecUsage.DesignPoint, IsDesignPointInvariant=true)]
		public DataReference Chart { get; set; }

		/// <summary>
		/// Specifies whether this object is default. (Only true for the default Chart creted per session)
		/// </summary>
		[Spec(Usage = SpecUsage.DesignPoint,Exposure=ExposureLevel.Invisible, Default=false, IsDesignPointInvariant=true)]
		public bool IsDefault { get; set; }

		/// <summary>
		/// If the user has customized this chart, true.
		/// </summary>
		[Spec(Usage = SpecUsage.DesignPoint, Exposure = ExposureLevel.Invisible, Default=false, IsDesignPointInvariant=true)]
		public bool IsUserTouched { get; set; }

		/// <summary>
		/// X Axis of the chart
		/// </summary>
		[Spec(Usage = SpecUsage.DesignPoint, IsDesignPointInvariant=true)]
		public DataReference AxisX { get; set; }

		/// <summary>
		/// Y Axis of the chart
		/// </summary>
		[Spec(Usage = SpecUsage.DesignPoint, IsDesignPointInvariant=true)]
		public DataReference AxisY { get; set; }

		/// <summary>
		/// Scene graph chart displayed by the convergence chart
		/// </summary>
		public Node SceneGraphChart { get; set; }

		/// <summary>
		/// Scene graph chart's legend displayed by the convergence chart
		/// </summary>
		public Node SceneGraphChartLegend { get; set; }

		/// <summary>
		/// Cached auto scale x flag on/off
		/// </summary>
		internal bool CachedAutoScaleX = true;
		/// <summary>
		/// Cached auto scale y flag on/off
		/// </summary>
		internal bool CachedAutoScaleY = true;

		/// <summary>
		/// Builds an unique display name for a variable to add
		/// </summary>
		/// <param name="context">context</param>
		/// <param name="prefix">prefix display name</param>
		/// <returns>unique display name</returns>
		public string BuildUniqueVariableDisplayName(Melmedex.Core.IExecutionContext context, string prefix)
		{
			List<string> variablesDisplayNames = new List<string>();

			if (this.Variables != null)
			{
				foreach (DataReference dataReference in this.Variables)
				{
					// The result of TryBind is dereferenced without a check, so every reference in
					// Variables must bind to a ChartVariableEntity.
					ChartVariableEntity chartVariableEntity = context.Project.TryBind<ChartVariableEntity>(dataReference);
					variablesDisplayNames.Add(chartVariableEntity.DisplayText);
				}
			}

			// The prefix is returned unchanged only when no existing display name equals it
			// exactly.
			if (variablesDisplayNames.IndexOf(prefix) == -1)
			{
				return prefix;
			}

			// Matches the prefix followed by digits, with optional whitespace around them. For
			// example, with the prefix "Force", the names "Force 2" and "Force3" yield indices 2
			// and 3.
			string regularExpression = "^" + Regex.Escape(prefix) + "\\s*(?<index>\\d+)\\s*$";
			Regex findIndexRegex = new Regex(regularExpression);

			List<Int32> indices = new List<Int32>();
			foreach (string variableDisplayName in variablesDisplayNames)
			{
				Match match = findIndexRegex.Match(variableDisplayName);
				if (match.Success)
				{
					indices.Add(Int32.Parse(match.Groups["index"].Value, CultureInfo.InvariantCulture));
				}
			}

			// Sorting puts the largest index last. The new name is always one past the highest
			// index found.
			indices.Sort();

			// When only the bare prefix exists, the index starts at 1, so the first generated name
			// is "prefix 2". With existing indices 2 and 5, the result is "prefix 6". Gaps are
			// never reused.
			int maxIndex = indices.Count == 0 ? 1 : indices[indices.Count - 1];
			return prefix + " " + ++maxIndex;
		}

		/// <summary>
		/// It adds variable
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="qualifiedName">Qualified name of variable</param>
		/// <param name="displayName">Display name of variable</param>
		/// <returns>Returns the added chart variable entity</returns>
		public ChartVariableEntity AddVariable(IFullContext context, string qualifiedName, string displayName)
		{
			ChartVariableEntity chartVariable;
			using (context.ContainerWriteLock(this.Container.ContainerReference))
			{
				// A null or empty display name falls back to the qualified name, so DisplayText is
				// never empty.
				if (string.IsNullOrEmpty(displayName))
				{
					displayName = qualifiedName;
				}
				chartVariable = new ChartVariableEntity(qualifiedName, this.Container)
				{
					DisplayText = displayName,
					QualifiedName = qualifiedName,
					ContainingChart = this.GetDataReference()
				};
			}

			// The new variable must support the chart's current X axis level. If it does not, the
			// whole chart falls back to "Coupling Iteration" before the variable's level is
			// assigned.
			string currentXaxisRefinementLevel = this.GetXAxisQuantityName();
			List<string> availableRefinementLevels = new List<string>(chartVariable.GetAvailableRefinementLevels());
			if (!availableRefinementLevels.Contains(currentXaxisRefinementLevel))
			{
				currentXaxisRefinementLevel = "Coupling Iteration";
				using (context.ContainerWriteLock(this.Container.ContainerReference))
				{
					ChartCommandUtilities.SetXAxisQuantityName(context, this, currentXaxisRefinementLevel);
				}
			}
			chartVariable.RefinementLevel = currentXaxisRefinementLevel;

			Int32 curveId;
			// The curve is added to the chart before the first data Update, so the Update has a
			// curve to fill.
			ChartGenerator.AddVariableToChart(context, chartVariable.GetDataReference(), chartVariable.Name, chartVariable.DisplayText, this.Name+"_XData", out curveId);
			ChartVariableEntity.Update(context, chartVariable, true);

			// The locks are taken in the order component, SolutionHandler, ChartsHandler.
			// RemoveVariable uses the same order, and any new code that takes these locks should
			// keep it.
			CouplingSolutionComponent component = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(this.Container.ContainerReference);
			lock (component)
			{
				if (component.SolutionHandler != null)
				{
					lock (component.SolutionHandler)
					{
						if (component.SolutionHandler.ChartsHandler != null)
						{
							lock(component.SolutionHandler.ChartsHandler)
							{
								// Subscribes the variable to result file refreshes. RemoveVariable
								// must unsubscribe with a handler built from the same method on
								// the same entity.
								component.SolutionHandler.ChartsHandler.SCResultFileRefreshed +=
									new ConvergenceChartsHandler.SCResultFileRefreshedHandler(chartVariable.ResultFileRefreshedHandler);
							}
						}
					}
				}
			}

			// The Variables set is replaced through a command, not changed in place. The new
			// reference is added last, after the variable is fully set up and subscribed.
			SetEntityPropertyCommand.InvokeAndWait(context, this.GetDataReference(), "Variables",
				new DataReferenceSet(new List<DataReference>(this.Variables) {chartVariable.GetDataReference()}));

			return chartVariable;
		}

		/// <summary>
		/// It removes variable
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="name">Qualified name of variable</param>
		public void RemoveVariable(IFullContext context, string name)
		{
			DataReference variableToRemove = null;
			// If several references share the name, the last one wins. If none matches, the
			// overload below returns without doing anything.
			foreach (DataReference variable in this.Variables)
			{
				if (variable.Name == name)
				{
					variableToRemove = variable;
				}
			}

			this.RemoveVariable(context, variableToRemove);
		}

		/// <summary>
		/// It removes variable
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="variable">Variable to be removed</param>
		public void RemoveVariable(IFullContext context, DataReference variable)
		{
			if (variable == null)
			{
				return;
			}

			// The variable leaves the Variables set first. Its unsubscribe, curve removal and
			// deletion follow, and the data object is deleted last, so it is still bound during
			// those steps.
			Set<DataReference> set = new Set<DataReference>(this.Variables);
			set.Remove(variable);

			using (context.ContainerWriteLock(this.Container.ContainerReference))
			{
				this.Variables = new DataReferenceSet(set);
			}

			ChartVariableEntity CV = context.Project.TryBind<ChartVariableEntity>(variable);

			CouplingSolutionComponent component = (CouplingSolutionComponent)CouplingComponentsFactory.Instance.GetComponent(this.Container.ContainerReference);
			lock (component)
			{
				if (component.SolutionHandler != null)
				{
					lock (component.SolutionHandler)
					{
						if (component.SolutionHandler.ChartsHandler != null)
						{
							lock (component.SolutionHandler.ChartsHandler)
							{
								// Unsubscribing must happen before the entity is deleted.
								// Otherwise the handler would keep a deleted entity alive and keep
								// being called on refreshes.
								component.SolutionHandler.ChartsHandler.SCResultFileRefreshed -=
									new ConvergenceChartsHandler.SCResultFileRefreshedHandler(CV.ResultFileRefreshedHandler);
							}
						}
					}
				}
			}

			ChartGenerator.RemoveVariableFromChart(context, CV.GetDataReference());

			using (context.ContainerWriteLock(this.Container.ContainerReference))
			{
				this.Container.DeleteDataObject(CV);
				this.SignalModified("Variables");
			}
		}

		/// <summary>
		/// It gets list of all available X axis
		/// </summary>
		/// <returns>List of all available X axis</returns>
		public string[] GetAvailableAxisOptions()
		{
			// A null value means no variable has reported levels yet. It differs from an empty
			// intersection, which returns no options at all.
			Set<string> levelNames = null;
			foreach (DataReference variable in this.Variables)
			{
				ChartVariableEntity cv = CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(variable);
				var refinements = cv.GetAvailableLevelNames();
				if (refinements != null)
				{
					// The options are the levels common to every variable, so any chosen X axis is
					// valid for all curves. Variables that report null levels are ignored.
					levelNames = levelNames == null
						? new Set<string>(refinements)
						: levelNames.Intersection(new Set<string>(refinements));
				}
			}

			// A chart with no variables, or with none reporting levels, offers only "Coupling
			// Iteration".
			return levelNames == null ? (new string[] { "Coupling Iteration" }) : levelNames.ToArray();
		}

		/// <summary>
		/// It gets list of available variables
		/// </summary>
		/// <returns>List of available variables</returns>
		public string[] GetAvailableVariables()
		{
			CouplingSolutionComponent component = CouplingComponentsFactory.Instance.GetComponent(this.Container.ContainerReference) as CouplingSolutionComponent;
			// Returns null, not an empty array, when there is no component, no result file, or the
			// file cannot be read.
			if (component != null && component.FilesHandler.ResultFile.Path != null && System.IO.File.Exists(component.FilesHandler.ResultFile.Path))
			{
				try
				{
					return component.FilesHandler.ResultFile.GetChartableDataNames();
				}
				catch (System.IO.IOException)
				{ }
			}

			return null;
		}

		/// <summary>
		/// It returns true if the variable reference passed is included in this chart
		/// </summary>
		/// <param name="variable">Variable reference to verify</param>
		/// <returns>Returns true if the variable reference passed is included in this chart</returns>
		public bool Contains(DataReference variable)
		{
			return this.Variables.Contains(variable);
		}

		/// <summary>
		/// It validates the display name given within current convergence chart
		/// </summary>
		/// <param name="displayText">Display name to validate</param>
		/// <param name="autoRename">TRUE to generates a new name if the one we're trying to use is not valid, FALSE otherwise</param>
		/// <returns>Returns the new display name value based on the value given and the autorename parameter</returns>
		public string ValidateDisplayName(string displayText, bool autoRename)
		{
			return Utilities.ValidateDisplayName<ConvergenceChartEntity>(this.Container, this, displayText, autoRename, true, null);
		}

		/// <summary>
		/// Updates the charts based on the new Results file generated after from the last coupling step
		/// </summary>
		/// <param name="context">Write context</param>
		public void Update(IFullContext context)
		{
			// The X label is refreshed even when the chart has no variables.
			ChartGenerator.UpdateXLabel(context, this.GetDataReference(), this.GetXAxisQuantityName());

			if (this.Variables != null && this.Variables.Count > 0)
			{
				foreach (DataReference r in this.Variables)
				{
					ChartVariableEntity CV = context.Project.TryBind<ChartVariableEntity>(r);
					ChartVariableEntity.Update(context, CV, true);
				}
			}
		}

		/// <summary>
		/// It resets the variables plot contained within the convergence chart
		/// </summary>
		/// <param name="context">Command context</param>
		internal void ResetPlot(IFullContext context)
		{
			foreach (DataReference variable in this.Variables)
			{
				ChartVariableEntity CV = context.Project.TryBind<ChartVariableEntity>(variable);
				CV.ResetCurve(context);
			}
		}

		/// <summary>
		/// It updates the variables' refinement level within the convergence chart
		/// </summary>
		internal void UpdateVariablesRefinementLevel()
		{
			foreach (DataReference variable in this.Variables)
			{
				ChartVariableEntity CV = CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(variable);
				var refinements = CV.GetAvailableRefinementLevels();
				if (refinements != null)
				{
				   IList<string> availableRefinementLevels = new List<string>(refinements);
				   // Only variables whose current level is no longer available are moved to the
				   // chart's X axis level. Valid levels are left as they are.
				   if (!availableRefinementLevels.Contains(CV.RefinementLevel))
				   {
					   CV.RefinementLevel = this.GetXAxisQuantityName();
				   }
				}
			}
		}

		/// <summary>
		/// Handle any property changes.
		/// </summary>
		protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
		{
			foreach (var kvp in propertyChanges)
			{
				switch (kvp.Key)
				{
					case "DisplayText":
						{
							ChartGenerator.UpdateChartTitle(CurrentContext.AsWriteContext, this.GetDataReference(), kvp.Value as string);
						}
						break;

					// Each change is handled inside the loop, so the common handler may run once
					// for every entry in the batch that is an "XAxis" change.
					case "XAxis":
						this.HandleCommonChartPropertyChanges(propertyChanges);
						break;
				}
			}

			// The base handling runs after the chart updates, and validation runs last so the
			// rules see the final state.
			base.HandlePropertyChanges(propertyChanges);

			SCRulesManager.GetInstance().Validate(this.GetDataReference());
		}
	}
}
