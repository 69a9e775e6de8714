/*
 * Adds two schematic and context-menu operations for convergence charts. Delete removes each
 * selected chart synchronously and is offered only when every selected item refers to a
 * ConvergenceChart. Show Solution Monitoring creates default residual charts for all solution
 * containers. If the selection is the container shown last, it only reopens the workpage.
 * Otherwise it sets the chart title, starts polling, opens the workpage, remembers the container
 * in a static field and reloads chart data. Its menu entry shows only for a Fluent solution
 * container in the project schematic.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Common;
using Melmedex.Fluent.Data;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Workspaces;

namespace Melmedex.Fluent.Gui
{
	[ContextMenuEntry(Priority = 29.6f)]
	[GuiOperation("Delete", ImageName = "Delete16x16", ShortcutKeys = Keys.Delete, IsNestableOperation = false)]
	[Visibility(AttributeOptions.Always - 2)]
	public sealed class DeleteConvergenceChart : IGuiOperation, IGuiOperationContainer
	{
		public void Invoke(GuiOperationContext context)
		{
			UISelection<FluentTagInfo> selection = context.View.GetSelection<FluentTagInfo>();

			foreach (FluentTagInfo item in selection.Items)
			{
				// InvokeAndWait runs the deletes one at a time in selection order, each finishing
				// before the next starts.
				DeleteMonitorChart.InvokeAndWait(context.CommandContext, item.DataReference);
			}

		}


        #region GuiCallback

        public void GuiItemCallBack(GuiInformationContext context)
		{
			// Starts hidden and disabled, and stays so when the selection or its Items is null.
			context.Visible = context.Enabled = false;
			UISelection<FluentTagInfo> obj = context.View.GetSelection<FluentTagInfo>();

			if (obj != null)
			{
				if (obj.Items != null)
				{
					bool flag = true;
					
					foreach (FluentTagInfo msg in obj.Items)
					{
						if (msg.DataReference == null)
						{
							flag = false;
							break;
						}
						if (msg.DataReference.Type != "ConvergenceChart")
						{
							flag = false;
							break;
						}

					}
					// Shown only when the selection is non-empty and the loop found no bad item.
					// E.g. two items typed "ConvergenceChart" give visible; one of them with a
					// null DataReference, or an empty list, gives hidden.
					context.Visible = (context.Enabled = flag && (obj.Items.Count == 0) != true);
				}
			}
		}
        #endregion
    }
    #region ShowConvergenceChart

    [ContextMenuEntry(Priority = 10f)]
	[GuiOperation("Show Solution Monitoring", ImageName = "ConvergenceChart", IsNestableOperation= true)]
	[Visibility(AttributeOptions.Always - 2)]

	public class ShowConvergenveChart : IGuiOperation, IGuiOperationContainer
	{
		/// <summary>
		/// Container whose monitoring was shown last; it decides whether Invoke takes the short
		/// reopen path.
		/// </summary>
		public static DataContainerReference SolContRef;

		public void Invoke(GuiOperationContext context)
		{
			SolutionData FluentSolutionObject = null;

			// The message box only informs; the operation carries on afterwards.
			if (SetupData.IsDPRSMUpdateInProgress)
				CommonUtilities.ShowMessageBox(null, "Live Solution Monitoring is not supported for " +
                    "parametric study via RSM.", MessageBoxType.OK, MessageBoxButtons.Ok);

			DataContainerReference dataContRef = context.View.GetSingleUISelection<DataContainerReference>();

			// Creates the default residual chart for every solution container. If the selected
			// container is the one shown last, it opens the workpage and returns, skipping polling
			// and title updates.
			foreach (DataContainerReference DataContRef in context.Project.GetContainersByType("Melmedex.Fluent.Addin:SolutionContainer"))
			{
				FluentSolutionObject = FluentSolutionObject = Utilities.GetFluentSolutionObject(DataContRef, context.CommandContext);
				FluentSolutionObject.CreateDefaultResidualMonitorChartifNeeded(context.CommandContext);
				// Short path only when the selected container equals both this container and the
				// one remembered from the last full run.
				if (FluentSolutionObject.Container.ContainerReference == SolContRef && SolContRef == dataContRef)
				{
					if (!Workspace.WorkpageExists("FluentWorkpage"))
						Workspace.CreateWorkpage(context.Workspace, "FluentWorkpage", new List<string>{
						"Data",
						"Property",
						"GraphScene",
						"SidebarHelp",
						"Solution Information1",
						"Solution Results"});
					Workspace.ActivateWorkpage(context.Workspace, "FluentWorkpage", FluentSolutionObject.Container.ContainerReference, "Melmedex.Fluent.Addin:SolutionContainer");
					return;
				}
			}

			// Uses the selected solution container.
			var chartEntity = Utilities.GetChartEntityOfAttachedSceneChart(CurrentContext.AsQueryContext, dataContRef);
			string workingdirPath = context.Project.FileManager.DesignPointWorkDirectoryName;
			// Title format is the upper-cased working directory name, the system name and the
			// chart text joined by " : ", e.g. "dp0" gives "DP0 : <system> : <chart>".
			string triggerchartID = workingdirPath.ToUpper() + " : " + Addin.SystemNameWithCoordinate(dataContRef) + " : " + chartEntity.DisplayText;

			SceneGraphChartGenerator.Instance.UpdateChartTitle(chartEntity.SceneGraphChart, triggerchartID);

			using (context.CommandContext.DisableRecording()) // prevent propagation of StartPolling commands
			{
				StartPollingCommand.InvokeAndWait(dataContRef);
			}

			if (!Workspace.WorkpageExists("FluentWorkpage"))
				Workspace.CreateWorkpage(context.Workspace, "FluentWorkpage", new List<string>{
						"Data",
						"Property",
						"GraphScene",
						"SidebarHelp",
						"Solution Information1",
						"Solution Results"});
			Workspace.ActivateWorkpage(context.Workspace, "FluentWorkpage", dataContRef, "Melmedex.Fluent.Addin:SolutionContainer");

			// Set only after the full path has finished, so a second invoke on the same container
			// takes the short path.
			SolContRef = dataContRef;
			foreach (DataContainerReference DataContRef in context.Project.GetContainersByType("Melmedex.Fluent.Addin:SolutionContainer"))
			{
				FluentSolutionObject = FluentSolutionObject = Utilities.GetFluentSolutionObject(DataContRef, context.CommandContext);
				// Every solution container reloads its chart variable data, not only the selected
				// one.
				FluentSolutionObject.UpdateChartVariableDataEntitiesFromFile(context.CommandContext, string.Empty);
			}
		}

		public void GuiItemCallBack(GuiInformationContext context)
		{
			IQueryContext queryContext = context.QueryContext;

			context.Visible = false;
			// The entry is offered only in the ProjectSchematic view.
			if (context.View.Name != "ProjectSchematic")
			{
				return;
			}

			DataContainerReference dataContRef = context.View.GetSingleUISelection<DataContainerReference>();
			if (dataContRef == null)
			{
				return;
			}

			bool IsFluentSolutionContainer = Utilities.IsFluentSolutionContainer(dataContRef, queryContext);
			if (IsFluentSolutionContainer)
			{
				context.Visible = true;
				// A matching container shows the entry, but it is enabled only after the export
				// report has finished and monitoring is enabled for that container.
				if (FluentEventListener.ExportReportFinished == true)
				{
					context.Enabled = Utilities.IsSolutionMonitoringEnabled(queryContext, dataContRef);
				}
				else
					context.Enabled = false;
				return;
			}

			context.Visible = false;
		}
	}
    #endregion
}
