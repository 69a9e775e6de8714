namespace Melmedex.MultiphysicsCoupling.GUI
{
	using System;
	using System.Collections.Generic;
	using Melmedex.Addins.Infrastructure.Events;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.Locale;
	using Melmedex.MultiphysicsCoupling.Core;
	using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
	using Melmedex.MultiphysicsCoupling.GUI.GUIOperations;
	using Melmedex.MultiphysicsCoupling.GUI.Models;
	using Melmedex.UI;
	using Melmedex.UI.Attributes;
	using Melmedex.UI.Interfaces;
	using Melmedex.UI.Views;
	using Melmedex.Utilities;
	using Melmedex.Utilities.Collections;

	#region CreateChartVariableContextMenuMediator

	/// <summary>
	/// Create context menu displaying available parameters for multiphysics solution monitor.
	/// </summary>
	internal class CreateChartVariableContextMenuMediator
	{
		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="scTreeTableAdapter">System coupling tree table data.</param>
		public CreateChartVariableContextMenuMediator(SCTreeTableAdapter scTreeTableAdapter)
		{
			// The adapter's view workspace is what the shown menu's workspace is compared against,
			// so menus from other workspaces are ignored.
			this.scTreeTableAdapter = scTreeTableAdapter;
		}
		#endregion

		#region Events
		/// <summary>
		/// Hook context menu event.
		/// </summary>
		public void HookContextMenuEvents()
		{
			var uiEvents = FrameworkEvents.Instance.UIEvents;

			// The handler list keeps repeated hook calls from subscribing the same handler twice,
			// which would add every menu entry twice.
			if (!this.eventHandlers.Contains(this.UiEvents_ContextMenuShown))
			{
				uiEvents.ContextMenuShown += this.UiEvents_ContextMenuShown;
				this.eventHandlers.Add(this.UiEvents_ContextMenuShown);
			}
		}

		/// <summary>
		/// Disconnect context menu events.
		/// </summary>
		public void DisconnectEvents()
		{
			var uiEvents = FrameworkEvents.Instance.UIEvents;

			// Only unsubscribes what was hooked, so calling this before hooking or twice in a row
			// does nothing.
			if (this.eventHandlers.Contains(this.UiEvents_ContextMenuShown))
			{
				uiEvents.ContextMenuShown -= this.UiEvents_ContextMenuShown;
				this.eventHandlers.Remove(this.UiEvents_ContextMenuShown);
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// If expert settings options was selected, add context menu entries.
		/// </summary>
		/// <param name="expertSettings">Expert settings reference.</param>
		private static void UpdateContextMenuEntriesForExpertSettings(Melmedex.Core.DataModel.DataReference expertSettings)
		{
			// The result is used without a null check, so the reference must bind to an expert
			// settings entity.
			var expertSettingsEntity = CurrentContext.AsQueryContext.Project.TryBind<ExpertSettingsEntity>(expertSettings);

			#region Add Property
			var availableOptions = expertSettingsEntity.AvailableParameterOptions;
			if (availableOptions != null && availableOptions.Count > 0)
			{
				List<string> locations = new List<string>();

				// Create add property menu entries.
				UIManager.Instance.ContextMenuManager.AddDynamicEntity(
					MenuEntityType.Container,
					Message.Format("Add Property"),
					false,
					null,
					Addin.Images,
					1.1f,
					location: locations);

				// The container is created at the root (empty location) first; only afterwards is
				// its title appended so the per-property entries land inside it.
				locations.Add(Message.Format("Add Property"));

				// Create menu entry for each available property.
				float sortIndex = 1.1f;
				foreach (var availableOption in availableOptions)
				{
					var guiOperation = new AddPropertyGUIOperation(availableOption, availableOption);

					UIManager.Instance.ContextMenuManager.AddDynamicEntity(
						MenuEntityType.Operation,
						availableOption,
						false,
						null,
						Addin.Images,
						sortIndex,
						location: locations,
						guiOperation: guiOperation);

					// Each entry gets a slightly larger sort index so entries keep enumeration
					// order, e.g. 1.1, 1.1001, 1.1002.
					sortIndex += 0.0001f;
				}
			}

			#endregion

			#region Remove Property
			// The remove container uses sort index 1.2 so it sorts after the add container at 1.1.
			if (expertSettingsEntity.Settings != null && expertSettingsEntity.Settings.Count > 0)
			{
				List<string> locations = new List<string>();

				// Create remove property menu entries.
				UIManager.Instance.ContextMenuManager.AddDynamicEntity(
					MenuEntityType.Container,
					Message.Format("Remove Property"),
					false,
					null,
					Addin.Images,
					1.2f,
					location: locations);

				locations.Add(Message.Format("Remove Property"));

				// Create menu entry for each set property.
				float sortIndex = 1.1f;
				foreach (var property in expertSettingsEntity.Settings.Keys)
				{
					var guiOperation = new RemovePropertyGUIOperation(property, property);

					UIManager.Instance.ContextMenuManager.AddDynamicEntity(
						MenuEntityType.Operation,
						property,
						false,
						null,
						Addin.Images,
						sortIndex,
						location: locations,
						guiOperation: guiOperation);

					sortIndex += 0.0001f;
				}
			}

			#endregion
		}

		/// <summary>
		/// If convergence chart was selected, add context menu entries for it.
		/// </summary>
		/// <param name="convergenceChart">Convergence chart reference.</param>
		private static void UpdateContextMenuEntriesForConvergenceChart(Melmedex.Core.DataModel.DataReference convergenceChart)
		{
			// Get solution coupling data object (output values.)
			var systemCouplingContainer = (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(
				convergenceChart.Container,
				SCConstants.MagicKey);

			// Assumes the container holds at least one solution connections data object; its name
			// map turns output names into display names.
			var solutionDataObject = ListOperations.First(systemCouplingContainer.GetDataObjectsByType<SolutionConnectionsDataObject>());
			var participantNames = solutionDataObject.NameDisplayNameMap;

			// Get variable list of convergence chart.
			var chartEntity = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(convergenceChart);

			// Get the other container(setup.)
			DataContainerReference couplingContainer = Melmedex.MultiphysicsCoupling.Core.Commands.CommandUtilities.GetOtherCouplingContainer(
				convergenceChart.Container,
				"Setup");

			#region Add Variable
			// Create menu entries for adding chart variable at various nested levels.
			// And only update those available variables which is not in chart entity variables list yet.
			// Sort order is only valid within each sub list.
			SortedDictionary<string, object> contextMenuEntries = new SortedDictionary<string, object>();

			var availableVariables = chartEntity.GetAvailableVariables();
			if (availableVariables != null)
			{
				// Remove duplication caused by migration.
				var availableVarList = new List<string>();
				// Migration can map two old names to the same new name, so names are collected
				// after migration and duplicates dropped.
				for (int index = 0; index < availableVariables.Length; index++)
				{
					string availableVariableName = availableVariables[index];
					string availableVariableNameMigrated;
					availableVariableName = Melmedex.MultiphysicsCoupling.Core.Migration.MigrationUtils.MigrateChartVariables145(
						Melmedex.Core.Commands.CurrentContext.AsCommandContext,
						couplingContainer,
						availableVariableName,
						availableVariableName,
						out availableVariableNameMigrated);

					if (!availableVarList.Contains(availableVariableName))
					{
						availableVarList.Add(availableVariableName);
					}
				}

				// A variable already on the chart is left out of the add menu, compared by
				// qualified name.
				foreach (string availableVariableName in availableVarList)
				{
					bool skip = false;
					foreach (DataReference dataObjectRef in chartEntity.Variables)
					{
						ChartVariableEntity chartVariable = CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(dataObjectRef);
						if (chartVariable.QualifiedName == availableVariableName)
						{
							skip = true;
							break;
						}
					}

					if (!skip)
					{
						// Convert qualifiedName to displayname
						string variableDisplayName = string.Empty;
						// A qualified name is colon separated: the first part is a participant,
						// the rest are outputs. For example "P:Force" becomes "<participant
						// display>:<output display>" when both names resolve; unmapped parts keep
						// their own name.
						var nameHeadTail = availableVariableName.Split(':');
						for (int i = 0; i < nameHeadTail.Length; i++)
						{
							if (i == 0) // Participant accessed by name.
							{
								nameHeadTail[i] = Melmedex.MultiphysicsCoupling.Core.Utilities.GetParticipantDisplayName(convergenceChart.Container, nameHeadTail[i]);
							}
							else // Output accessed by name.
							{
								string varDisplayname;
								if (participantNames.TryGetValue(nameHeadTail[i], out varDisplayname)
									&& varDisplayname != null)
								{
									nameHeadTail[i] = varDisplayname;
								}
							}

							variableDisplayName += nameHeadTail[i];

							if (i < nameHeadTail.Length - 1)
							{
								variableDisplayName += ':';
							}
						}

						// The display-named parts, not the qualified parts, form the nested menu
						// path; the qualified name is kept in the pair for the operation.
						UpdateAddVariableContextMenuEntriesDictionary(
							contextMenuEntries,
							Message.Format("Add Variable"),
							nameHeadTail,
							0,
							new KeyValuePair<string, string>(availableVariableName, variableDisplayName));
					}
				}

				// Add into context menue.
				UpdateAddVariableContextMenuEntries(contextMenuEntries, new List<string>());
			}

			#endregion

			#region Remove Variable
			// Add menu entriy for removing each added charting variable.
			if (chartEntity.Variables != null)
			{
				// The container is added whenever the list exists, even if it is empty.
				List<string> locations = new List<string>();

				// Create remove variable menu entries.
				UIManager.Instance.ContextMenuManager.AddDynamicEntity(
					MenuEntityType.Container,
					Message.Format("Remove Variable"),
					false,
					null,
					Addin.Images,
					1.2f,
					location: locations,
					enabled: !Addin.IsDesignPointUpdating);

				locations.Add(Message.Format("Remove Variable"));

				// Create menu entry for each added variable.
				float sortIndex = 1.1f;
				foreach (DataReference dataObjectRef in chartEntity.Variables)
				{
					var chartVariable = CurrentContext.AsQueryContext.Project.TryBind<ChartVariableEntity>(dataObjectRef);
					var guiOperation = new RemoveChartVariable(dataObjectRef, chartVariable.DisplayText);

					UIManager.Instance.ContextMenuManager.AddDynamicEntity(
						MenuEntityType.Operation,
						chartVariable.DisplayText,
						false,
						null,
						Addin.Images,
						sortIndex,
						location: locations,
						guiOperation: guiOperation,
						enabled: !Addin.IsDesignPointUpdating);

					sortIndex += 0.0001f;
				}
			}

			#endregion
		}

		/// <summary>
		/// Update entries in the corresponding item in a parent level(context menu location as' sub-item.)
		/// </summary>
		/// <param name="contextMenuEntries">Context menu item collection.</param>
		/// <param name="menu">Current item in context menu.</param>
		/// <param name="path">Available variable path.</param>
		/// <param name="startIndex">Start position of name in the path.</param>
		/// <param name="variable">Available variable.</param>
		private static void UpdateAddVariableContextMenuEntriesDictionary(SortedDictionary<string, object> contextMenuEntries, string menu,
			string[] path, int startIndex, KeyValuePair<string, string> variable)
		{
			// Tree nodes hold either a nested sorted dictionary, a pair for one leaf, or a set of
			// leaves; the rendering method handles all three.
			object tempObj;
			SortedDictionary<string, object> subEntries = null;

			// If item already exists, fetch it, note it is "SortedDictionary." If item not exists, add it.
			if (contextMenuEntries.TryGetValue(menu, out tempObj))
			{
				subEntries = tempObj as SortedDictionary<string, object>;
			}

			if (subEntries == null)
			{
				subEntries = new SortedDictionary<string, object>();
				contextMenuEntries.Add(menu, subEntries);
			}

			// Until to the path's last node, add it to the variable list.
			// Sort by available variable name.
			if (startIndex >= path.Length - 1)
			{
				Set<KeyValuePair<string, KeyValuePair<string, string>>> varSet = null;

				// The lookup always succeeds here because a dictionary for the menu was added
				// above, so leaves go into that sorted dictionary keyed by their display part.
				if (contextMenuEntries.TryGetValue(menu, out tempObj))
				{
					var varList = tempObj as SortedDictionary<string, object>;

					if (varList != null)
					{
						// Adding a leaf whose key is already present in this node throws, so two
						// variables with the same display path would fail here.
						varList.Add(path[startIndex], variable);
						return;
					}

					varSet = tempObj as Set<KeyValuePair<string, KeyValuePair<string, string>>>;
				}

				if (varSet == null)
				{
					varSet = new Set<KeyValuePair<string, KeyValuePair<string, string>>>();
					contextMenuEntries.Add(menu, varSet);
				}

				// Do not sort.
				varSet.Add(new KeyValuePair<string, KeyValuePair<string, string>>(path[startIndex], variable));
				return;
			}

			// Recurse one level deeper with the current part as the sub menu title.
			UpdateAddVariableContextMenuEntriesDictionary(subEntries, path[startIndex], path, startIndex + 1, variable);
		}

		/// <summary>
		/// Update entries in the context menu item with the dictionary generated by above function.
		/// </summary>
		/// <param name="contextMenuEntries">Dictionary.</param>
		/// <param name="location">Context menu location.</param>
		private static void UpdateAddVariableContextMenuEntries(SortedDictionary<string, object> contextMenuEntries,
			IEnumerable<string> location)
		{
			// Sort order is only valid within each sub list.
			float sortOrder = 1.1f;

			// Entries come out in key order, so sort indexes follow alphabetical order within each
			// level only.
			foreach (var entry in contextMenuEntries)
			{
				// If available variable (no sub list.)
				if (entry.Value is KeyValuePair<string, string>)
				{
					var variable = (KeyValuePair<string, string>)entry.Value;
					var guiOperation = new CreateChartVariable(variable.Key, variable.Value, entry.Key);

					UIManager.Instance.ContextMenuManager.AddDynamicEntity(
						MenuEntityType.Operation,
						entry.Key,
						false,
						null,
						Addin.Images,
						sortOrder,
						location,
						guiOperation,
						enabled: !Addin.IsDesignPointUpdating);

					sortOrder += 0.0001f;
				}
				else // Sub list.
				{
					UIManager.Instance.ContextMenuManager.AddDynamicEntity(
					MenuEntityType.Container,
					entry.Key,
					false,
					null,
					Addin.Images,
					sortOrder,
					location: location,
					enabled: !Addin.IsDesignPointUpdating);

					sortOrder += 0.0001f;

					// The child location is a copy, so sibling containers do not see each other's
					// path parts.
					var subLocation = new List<string>(location) { entry.Key };

					var variableSubEntries = entry.Value as SortedDictionary<string, object>;
					if (variableSubEntries != null)
					{
						UpdateAddVariableContextMenuEntries(variableSubEntries, subLocation);
					}
					else
					{
						float subSortOrder = 1.1f;
						// Any value that is neither a pair nor a sorted dictionary is treated as a
						// leaf set; another type would make this cast throw.
						var variableSet = (Set<KeyValuePair<string, KeyValuePair<string, string>>>)entry.Value;
						foreach (var subEntry in variableSet)
						{
							var variable = subEntry.Value;
							var guiOperation = new CreateChartVariable(variable.Key, subEntry.Value.Value, subEntry.Key);

							UIManager.Instance.ContextMenuManager.AddDynamicEntity(
							MenuEntityType.Operation,
							subEntry.Key,
							false,
							null,
							Addin.Images,
							subSortOrder,
							subLocation,
							guiOperation,
							enabled: !Addin.IsDesignPointUpdating);

							subSortOrder += 0.0001f;
						}
					}
				}
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Specify context menu entries.
		/// </summary>
		private void UiEvents_ContextMenuShown(object sender, FrameworkEventArgs eventInfo)
		{
			var contextMenuManagerEvent = eventInfo.EventInformation as UIContextMenuManagerEvent;

			if (contextMenuManagerEvent == null)
			{
				return;
			}

			// Only the tree view named "Data" gets these entries.
			if (contextMenuManagerEvent.View.Name != "Data")
			{
				return;
			}

			if (contextMenuManagerEvent.View.Workspace != this.scTreeTableAdapter.View.Workspace)
			{
				return;
			}

			// Only a single selection of a chart monitor or expert settings node with a data
			// reference gets entries.
			SCTagInfo scTagInfo = contextMenuManagerEvent.View.GetSingleUISelection<SCTagInfo>();

			if (scTagInfo == null
				|| ((scTagInfo.NodeType != SCTreeNodeType.ChartMonitor)
				&& (scTagInfo.NodeType != SCTreeNodeType.ExpertSettings))
				|| scTagInfo.DataReference == null)
			{
				return;
			}

			// Convergence chart.
			if (scTagInfo.NodeType == SCTreeNodeType.ChartMonitor)
			{
				// Under the Mono runtime the chart entries are added only when charts are shown
				// for that container.
				if (ApplicationConfiguration.DefaultConfiguration.IsRuntimeMono)
				{
					if (Melmedex.MultiphysicsCoupling.Core.Addin.ShowCharts(scTagInfo.DataReference.Container))
					{
						UpdateContextMenuEntriesForConvergenceChart(scTagInfo.DataReference);
					}
				}
				else
				{
					UpdateContextMenuEntriesForConvergenceChart(scTagInfo.DataReference);
				}

				return;
			}

			// Expert settings.
			if (scTagInfo.NodeType == SCTreeNodeType.ExpertSettings)
			{
				UpdateContextMenuEntriesForExpertSettings(scTagInfo.DataReference);
			}
		}
		#endregion

		#region Private fields
		private SCTreeTableAdapter scTreeTableAdapter;

		private readonly List<EventHandler<FrameworkEventArgs>> eventHandlers = new List<EventHandler<FrameworkEventArgs>>();
		#endregion
	}

	#endregion

	/// <summary>
	/// Gui Operation to edit the coupling setup.
	/// </summary>
	[GuiOperation("Edit...", ImageName = "Edit", IsNestableOperation = true)]
	[ContextMenuEntry(IsDefault = true)]
	[Visibility(AttributeOptions.ComponentSelected
				| AttributeOptions.ProjectSchematic
				| AttributeOptions.RootNodeSelected)]
	public class EditCouplingSetup : IGuiOperation, IGuiOperationContainer
	{
		#region IGuiOperation interface

		/// <summary>
		/// Required GUI Operation method - performs the GUI function created by
		/// this GUI Operation class
		/// </summary>
		/// <param name="context">The context Gui Operation is associated with.</param>
		public void Invoke(GuiOperationContext context)
		{
			// Reads the user-level environment variable; a value that is not an integer makes the
			// parse throw.
			string setting = Environment.GetEnvironmentVariable("WB_SYSTEMCOUPLING_NO_UI", EnvironmentVariableTarget.User);
			if (!string.IsNullOrEmpty(setting) && int.Parse(setting, System.Globalization.CultureInfo.InvariantCulture) == 1)
			{
				string couplingServiceInputFile;
				var status = Melmedex.UI.Toolkit.FileDialog.ShowOpenDialog(null, out couplingServiceInputFile, "Select coupling service input file");

				if (status == Melmedex.UI.Toolkit.DialogResult.OK)
				{
					// In this mode, picking a file is applied to the selected schematic component
					// instead of opening the editor.
					var projectSchematic = context.View.Workspace.GetView("ProjectSchematic", true);
					var component = projectSchematic.GetSingleUISelection<DataContainerReference>();
					Melmedex.MultiphysicsCoupling.Core.Commands.SetCouplingServiceInputFileInvoker.InvokeAndWait(context.CommandContext, component, couplingServiceInputFile);
				}
			}
			else
			{
				var projectSchematic = context.View.Workspace.GetView("ProjectSchematic", true);
				var component = projectSchematic.GetSingleUISelection<DataContainerReference>();

				if (component != null)
				{
					var state = Melmedex.MultiphysicsCoupling.Core.Addin.GetComponentState(component);
					// The state must equal the pending-updates bit exactly; combined with other
					// bits it does not prompt.
					if (state == Melmedex.ProjectSchematic.State.HasUpstreamUpdatesPendingBit &&
						Melmedex.Addins.Infrastructure.StaticHelpers.UIHelpers.PromptToRefreshUpstreamData())
					{
						// Refresh upstream components.
						var sources = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, component, false);
						if (sources.Count > 0)
						{
							// Only the first source component returned is refreshed.
							Melmedex.ProjectSchematic.Commands.RefreshComponentCommand.InvokeAndWait(context.CommandContext, sources[0]);
						}
					}

					Addin.EditContainer(context, component);
				}
			}
		}

		/// <summary>
		/// Required GUI Operation method - determines whether an GUI Operation is
		/// valid for a given GUI Information Context.  This method is called prior
		/// to the construction of dynamic context menus, allowing the GUI Operation
		/// class to terminate display of the associated menu item.
		/// </summary>
		/// <param name="context">The context Gui Operation is associated with.</param>
		public void GuiItemCallBack(GuiInformationContext context)
		{
			// Enabled is only set when visible; a hidden item keeps whatever enabled value it had.
			context.Visible = Addin.IsSetupComponentSelected(context.View, context.QueryContext.Project);

			if (context.Visible)
			{
				context.Enabled = true;
			}
		}

		#endregion
	}

	/// <summary>
	/// Gui Operation to edit the coupling solution.
	/// </summary>
	[GuiOperation("Edit...", ImageName = "Edit", IsNestableOperation = true)]
	[ContextMenuEntry(IsDefault = true)]
	[Visibility(
		AttributeOptions.ComponentSelected
		| AttributeOptions.ProjectSchematic
		| AttributeOptions.RootNodeSelected)]
	public class EditCouplingSolution : IGuiOperation, IGuiOperationContainer
	{
		#region IGuiOperation interface

		/// <summary>
		/// Required GUI Operation method - performs the GUI function created by
		/// this GUI Operation class.
		/// </summary>
		/// <param name="context">The context Gui Operation is associated with.</param>
		public void Invoke(GuiOperationContext context)
		{
			string setting = Environment.GetEnvironmentVariable("WB_SYSTEMCOUPLING_NO_UI", EnvironmentVariableTarget.User);
			if (!string.IsNullOrEmpty(setting) && int.Parse(setting, System.Globalization.CultureInfo.InvariantCulture) == 1)
			{
				// In this mode the solution editor is not opened at all.
				return;
			}

			var projectSchematic = context.View.Workspace.GetView("ProjectSchematic", true);
			var component = projectSchematic.GetSingleUISelection<DataContainerReference>();

			// The selection is not null-checked here, unlike the setup edit operation.
			Addin.EditContainer(context, component);
		}

		/// <summary>
		/// Required GUI Operation method - determines whether an GUI Operation is 
		/// valid for a given GUI Information Context.  This method is called prior
		/// to the construction of dynamic context menus, allowing the GUI Operation
		/// class to terminate display of the associated menu item.
		/// </summary>
		/// <param name="context">The context Gui Operation is associated with.</param>
		public void GuiItemCallBack(GuiInformationContext context)
		{
			context.Visible = Addin.IsSolutionComponentSelected(context.View, context.QueryContext.Project);

			if (context.Visible)
			{
				context.Enabled = true;
			}
		}

		#endregion
	}
}
