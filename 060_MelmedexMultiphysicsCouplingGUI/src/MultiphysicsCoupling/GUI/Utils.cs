/*
 * Static helpers shared by the coupling GUI views. They cover participant and region icons,
 * highlighting of linked rows in the tree table, the initialization option lists and how they
 * parse back, display-name sorting, batch deletion of selected entities with a one-time warning,
 * "(Beta)"/"(Expert)" name marks, and mapping a Setup tab to its Solution container.
 * HighlightLinkedNodes depends on GetLinkedRegions, GetLinkedDataTransfers and Visible.
 * ResetCellColor puts cells back to the read-only color. The two GetInitializationOptions
 * overloads form a pair: the option strings built by the first are the strings the second parses.
 * Project reads go through the current query context, under container read locks where entities
 * are bound.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.GUI.Chart;
using Melmedex.MultiphysicsCoupling.GUI.Models;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Commands = Melmedex.Core.Commands;

namespace Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI
{
  internal static class Utils
  {
    /// <summary>
    /// Gets the icon.
    /// </summary>
    /// <param name="participant"></param>
    /// <returns></returns>
    internal static string GetIconForParticipant(DataReference participant)
    {
      string templateImageName = string.Empty;
      // Resolves the system that owns the participant through the container's
      // ParticipantConnectionsDataObject, then reads the system's "CreatedFromTemplate" and that
      // template's "ImageName".
      var participantEntity = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(participant);
      var connections = participantEntity.Container.GetDataObjectsByType<ParticipantConnectionsDataObject>().TryFirst();
      var systemReference = connections.SystemRecords[participant];

      try
      {
        DataReference templateReference = null;
        // If the template property is missing, the "as" cast yields null and the next lock attempt
        // throws. That exception is swallowed, so the method returns an empty string.
        using (Commands.CurrentContext.AsQueryContext.ContainerReadLock(systemReference.Container))
          templateReference = Commands.CurrentContext.AsQueryContext.Project.GetProperty(systemReference, "CreatedFromTemplate") as DataReference;

        using (Commands.CurrentContext.AsQueryContext.ContainerReadLock(templateReference.Container))
          templateImageName = Commands.CurrentContext.AsQueryContext.Project.GetProperty(templateReference, "ImageName") as string;
      }
      catch (Exception)
      {
      }

      return templateImageName;
    }

    /// <summary>
    /// Gets the icon for region.
    /// </summary>
    /// <param name="topology">The topology.</param>
    /// <returns>string.</returns>
    internal static string GetIconForRegion(TopologyType topology)
    {
      string imageName = string.Empty;
      // Only face regions get an icon; every other topology returns an empty string.
      if (topology == TopologyType.FaceType)
        imageName = "facecomp";

      return imageName;
    }

    internal static void ResetCellColor(View view)
    {
      var tableView = view as TableView;

      if (tableView == null)
        return;

      var tableViewAdapter = view.Model as SCTreeTableAdapter;
      if (tableViewAdapter == null)
        return;

      // The adapter and model checks only limit the reset to SCTree-backed tables. The model
      // itself is not used afterwards.
      var model = tableViewAdapter.TreeModel as SCTreeModel;

      if (model == null)
        return;

      foreach (var cell in tableView.GridView.Cells)
      {
        // Every cell is repainted to the read-only color, which clears any highlight left by
        // HighlightLinkedNodes.
        cell.BackColor = TableView.ReadOnlyCellColor;
      }
    }

    /// <summary>
    /// Highlights the linked nodes in <see cref="TableView"/>.
    /// </summary>
    /// <param name="view"></param>
    /// <param name="selections"></param>
    internal static void HighlightLinkedNodes(View view, List<DataReference> selections)
    {
      var tableView = view as TableView;
      if (tableView == null)
        return;

      // An empty selection returns early here. GetLinkedRegions and GetLinkedDataTransfers call
      // First() on it and need at least one element.
      if (selections.Count == 0)
        return;

      var tableViewAdapter = view.Model as SCTreeTableAdapter;
      if (tableViewAdapter == null)
        return;

      var model = tableViewAdapter.TreeModel as SCTreeModel;
      if (model == null)
        return;

      Set<DataReference> linkedSets;

      // The first selected item decides the direction. Selected data transfers highlight their
      // regions; selected regions or participants highlight the data transfers linked to all of
      // them.
      if (selections[0].Type == "DataTransfer")
        linkedSets = GetLinkedRegions(selections);
      else
        linkedSets = GetLinkedDataTransfers(selections);

      // Maps each data reference to a cell in a visible row. If several visible cells carry the
      // same reference, the last one seen wins.
      var gridCells = new Dictionary<DataReference, GridViewCell>();
      foreach (var gridCell in tableView.GridView.Cells)
      {
        GridViewRow row = tableView.GridView.Rows[gridCell.StartRowIndex];

        if (!Visible(row))
          continue;

        if (gridCell.Tag is WidgetBase widget && widget.Tag != null && widget.Tag is SCTagInfo tagInfo)
        {
          if (tagInfo.DataReference != null)
          {
            if (gridCells.ContainsKey(tagInfo.DataReference))
              gridCells[tagInfo.DataReference] = gridCell;
            else
              gridCells.Add(tagInfo.DataReference, gridCell);
          }
        }
      }

      using (Commands.CurrentContext.AsQueryContext.ContainerReadLock(selections[0].Container))
      {
        foreach (var linkedSet in linkedSets)
        {
          if (!gridCells.TryGetValue(linkedSet, out GridViewCell cell))
          {
            // A region with no visible cell of its own, for example one inside a collapsed
            // participant group, is shown by highlighting its participant's cell instead.
            if (linkedSet.Type == "SystemCouplingRegion")
            {
              var participant = DataTransferUtilities.GetParticipantReferenceForRegion(linkedSet);
              if (gridCells.TryGetValue(participant, out cell))
                cell.BackColor = TableView.OutOfDateColor;
            }
          }
          else
            cell.BackColor = TableView.OutOfDateColor;
        }
      }
    }

    /// <summary>
    /// Gets all valid initialization options.
    /// </summary>
    /// <param name="analysisSettingsEntity">The analysis settings entity.</param>
    /// <param name="options">The list of option names.</param>
    /// <param name="labels">The list of option labels.</param>
    /// <param name="selectedDisplayText">The selected display option text.</param>
    internal static void GetInitializationOptions(AnalysisSettingsEntity analysisSettingsEntity,
      out List<string> options, out List<string> labels, out string selectedDisplayText)
    {
      // The options and labels lists are built in step, so index i of each describes the same
      // choice. Options are fixed, unlocalized identifiers that the second overload parses; labels
      // are the localized display text.
      options = new List<string>();
      labels = new List<string>();
      var initOptions = analysisSettingsEntity.GetValidInitializationOptions();
      foreach (var initType in initOptions)
      {
        switch (initType)
        {
          case InitializationType.ProgramControlled:
            options.Add("ProgramControlled");
            labels.Add(Message.Format("Program Controlled"));
            break;
          case InitializationType.StartTime:
            options.Add("StartTime");
            labels.Add(Message.Format("Start Time"));
            break;
          case InitializationType.RestartStepTime:
          {
            // A restart choice adds one entry per recorded step. Transient analyses encode the
            // step and time, other analyses encode only the step.
            foreach (var restartStepTime in analysisSettingsEntity.RestartStepTime)
            {
              if (analysisSettingsEntity.AnalysisType == CoupledAnalysisType.Transient)
              {
                options.Add("Step " + restartStepTime.Key.ToString(CultureInfo.InvariantCulture) + " Time " + restartStepTime.Value.ToString());

                var originalValue = restartStepTime.Value.Value;
                // The exponent is floor(log10). For example 1234.56789 gives 3, so sigFigToUse is
                // 3 and the label shows 1234.568. A zero value gives exponent 0 and six decimals.
                var wholeNumberPortionLength = originalValue == 0.0 ? 0 : Convert.ToInt32(
                  Math.Floor(Math.Log10(originalValue)));

                var sigFigToUse = 6 - wholeNumberPortionLength;
                var roundedQuantity = restartStepTime.Value.Round(Math.Max(0, sigFigToUse), MidpointRounding.ToEven);

                // Values of 10^7 or more need rounding on the left of the decimal point. For
                // 12345678.9 the exponent is 7 and sigFigToUse is -1. Rounding to 0 decimals gives
                // 12345679, scaling by 0.1 and rounding gives 1234568, and scaling back gives
                // 12345680.
                if (sigFigToUse < 0)
                {
                  var roundedValue = roundedQuantity.Value;
                  roundedValue *= Math.Pow(10, sigFigToUse);
                  roundedValue = Math.Round(roundedValue, 0, MidpointRounding.ToEven);
                  roundedValue *= Math.Pow(10, -sigFigToUse);
                  roundedValue = Math.Round(roundedValue, 0, MidpointRounding.ToEven);

                  // Only the display label uses the rounded value. The option string above keeps
                  // the unrounded time, so parsing returns the exact restart time.
                  roundedQuantity = new Quantity(roundedValue, restartStepTime.Value.Unit);
                }

                labels.Add(Message.Format("Step") + " " + restartStepTime.Key.ToString(CultureInfo.InvariantCulture) + " " + Message.Format("Time") + " " + roundedQuantity.ToString());
              }
              else
              {
                options.Add("Step " + restartStepTime.Key.ToString(CultureInfo.InvariantCulture));
                labels.Add(Message.Format("Step") + " " + restartStepTime.Key.ToString(CultureInfo.InvariantCulture));
              }
            }

            break;
          }
        }
      }

      selectedDisplayText = string.Empty;
      // The selected text is built like the labels, but the transient time is shown unrounded.
      switch (analysisSettingsEntity.Initialization)
      {
        case InitializationType.ProgramControlled:
          selectedDisplayText = Message.Format("Program Controlled");
          break;
        case InitializationType.StartTime:
          selectedDisplayText = Message.Format("Start Time");
          break;
        case InitializationType.RestartStepTime:
        {
          if (analysisSettingsEntity.AnalysisType == CoupledAnalysisType.Transient)
            selectedDisplayText = Message.Format("Step") + " " + analysisSettingsEntity.RestartStep.ToString(CultureInfo.InvariantCulture) + " " + Message.Format("Time") + " " + analysisSettingsEntity.RestartTime.ToString();
          else
            selectedDisplayText = Message.Format("Step") + " " + analysisSettingsEntity.RestartStep.ToString(CultureInfo.InvariantCulture);
          break;
        }
      }
    }

    /// <summary>
    /// Gets the initialization options.
    /// </summary>
    /// <param name="analysisType">The analysis type.</param>
    /// <param name="option">The option.</param>
    /// <param name="initializationType">The initialization type.</param>
    /// <param name="step">The step.</param>
    /// <param name="time">The time.</param>
    internal static void GetInitializationOptions(CoupledAnalysisType analysisType, string option,
      out InitializationType initializationType, out int step, out Quantity time)
    {
      // Step 0 and 0 s are the results for ProgramControlled, StartTime, and for the time of a
      // non-transient restart.
      step = 0;
      time = new Quantity(0.0, "s");

      switch (option)
      {
        case "ProgramControlled":
          initializationType = InitializationType.ProgramControlled;
          break;
        case "StartTime":
          initializationType = InitializationType.StartTime;
          break;
        // Any other string is taken as a restart option in the format written by the first
        // overload, "Step <n> Time <q>" or "Step <n>".
        default:
          initializationType = InitializationType.RestartStepTime;
          if (analysisType == CoupledAnalysisType.Transient)
          {
            // For "Step 5 Time 0.25 s" the step is the text between index 4 (after "Step") and
            // "Time", giving "5". The time is everything after the four letters of "Time", giving
            // "0.25 s".
            var timeIndex = option.IndexOf("Time", StringComparison.OrdinalIgnoreCase);
            var stepStr = option.Substring(4, timeIndex - 4);
            stepStr = stepStr.Trim();
            step = Convert.ToInt32(stepStr, CultureInfo.InvariantCulture);

            var timeStr = option.Substring(timeIndex + 4);
            timeStr = timeStr.Trim();
            time = Quantity.Parse(timeStr);
          }
          else
          {
            var stepStr = option.Substring(4);
            stepStr = stepStr.Trim();
            step = Convert.ToInt32(stepStr, CultureInfo.InvariantCulture);
          }

          break;
      }
    }

    /// <summary>
    /// DataReference compare method based on its display text property.
    /// </summary>
    /// <param name="dataRef1"></param>
    /// <param name="dataRef2"></param>
    /// <returns></returns>
    internal static int CompareDataReferencesByDisplayName(DataReference dataRef1, DataReference dataRef2)
    {
      var e1 = DataModelHelper.GetProperty<string>(Commands.CurrentContext.AsQueryContext, dataRef1, "DisplayText");
      var e2 = DataModelHelper.GetProperty<string>(Commands.CurrentContext.AsQueryContext, dataRef2, "DisplayText");
      // The comparison is culture-sensitive on "DisplayText" values, so it can serve as a
      // Comparison delegate when sorting references by their shown names.
      int comparison = string.Compare(e1, e2, StringComparison.CurrentCulture);

      return comparison;
    }

    /// <summary>
    /// Performs the Delete Selections operation on the selections containing relevant Entity types.
    /// </summary>
    /// <param name="selections">The selections.</param>
    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    [SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
    internal static void PerformDeleteSelectionsOperation(UISelection<SCTagInfo> selections)
    {
      if (selections == null || selections.Items == null)
        return;

      // The chart-variable warning is shown at most once per call, for the first data transfer
      // that has chart variables. Its answer applies to that transfer and to every later one.
      var shownWarningOnce = false;
      var continueOperation = true;

      List<DataReference> variables;
      DialogResult answer;
      foreach (var item in selections.Items)
      {
        if (item.DataReference != null)
        {
          if (item.DataReference.Type == "DataTransfer")
          {
            variables = Melmedex.MultiphysicsCoupling.Core.Utilities.GetDataTransferChartVariables(Commands.CurrentContext.AsCommandContext,
              item.DataReference);
            if (variables.Count > 0 && !shownWarningOnce)
            {
              answer = MessageBox.Show(UIManager.Instance.MainWindow.Window,
                Message.Format(
                  "Deleting a data transfer will also delete related chart variables and chart data. If you wish to retain the chartable data, then suppress the data transfer rather than delete it. Do you want to continue deleting?"),
                Message.Format("Delete Data Transfer"),
                MessageBoxType.Question,
                MessageBoxButtons.YesNo);

              shownWarningOnce = true;
              if (answer == DialogResult.No)
              {
                continueOperation = false;
                // After "No", continueOperation stays false, so this transfer and every later data
                // transfer are skipped. Other entity types are still deleted.
                continue;
              }
              else
                continueOperation = true;
            }

            if (continueOperation)
            {
              DeleteDataTransferInvoker.InvokeAndWait(Commands.CurrentContext.AsCommandContext, item.DataReference);
              // A reference is cleared once its entity is deleted, which tells the caller that the
              // item no longer exists.
              item.DataReference = null;
            }
          }
          else if (item.DataReference.Type == "ConvergenceChart")
          {
            DeleteConvergenceChartInvoker
              .InvokeAndWait(Commands.CurrentContext.AsCommandContext, item.DataReference);
            item.DataReference = null;
          }
          else if (item.DataReference.Type == "ChartVariable")
          {
            DeleteChartVariable.InvokeAndWait(Commands.CurrentContext.AsCommandContext, item.DataReference);
            item.DataReference = null;
          }
          else if (item.DataReference.Type == "SolutionInformation")
          {
            using (Commands.CurrentContext.AsQueryContext.ContainerReadLock(item.DataReference.Container))
            {
              var solutionInformationEntity = Commands.CurrentContext.AsQueryContext.Project
                .TryBind<SolutionInformationEntity>(item.DataReference);

              // The default solution information, and any still tied to a live participant, are
              // never deleted.
              if (solutionInformationEntity.IsDefault ||
                  (solutionInformationEntity.Participant != null && solutionInformationEntity.Participant.IsAlive))
                continue;
            }

            DeleteSolutionInformationInvoker.InvokeAndWait(Commands.CurrentContext.AsCommandContext, item.DataReference);
            item.DataReference = null;
          }
        }
      }
    }

    /// <summary>
    /// Marks as beta feature.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>System.String.</returns>
    internal static string MarkAsBeta(string name)
    {
      var mark = " (" + Message.Format("Beta") + ")";
      // The mark is localized and is added only if the name does not already end with it. "Solver"
      // becomes "Solver (Beta)", and marking that again leaves it unchanged.
      return AddMarkToName(name, mark);
    }

    /// <summary>
    /// Marks as expert feature.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>System.String.</returns>
    internal static string MarkAsExpert(string name)
    {
      var mark = " (" + Message.Format("Expert") + ")";
      return AddMarkToName(name, mark);
    }

    /// <summary>
    /// Gets the solution container reference.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns>DataContainerReference.</returns>
    internal static DataContainerReference GetSolutionContainerReference(GuiInformationContext context)
    {
      if (context == null || context.Workspace == null || context.Workspace.CurrentTab == null ||
        context.Workspace.CurrentTab.Source == null)
        return null;

      return GetSolutionContainerReference(context.Workspace.CurrentTab.Source);
    }

    /// <summary>
    /// Gets the solution container reference.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns>DataContainerReference.</returns>
    internal static DataContainerReference GetSolutionContainerReference(GuiOperationContext context)
    {
      if (context == null || context.Workspace == null || context.Workspace.CurrentTab == null ||
        context.Workspace.CurrentTab.Source == null)
        return null;

      return GetSolutionContainerReference(context.Workspace.CurrentTab.Source);
    }

    private static DataContainerReference GetSolutionContainerReference(object source)
    {
      // Only a tab whose source is a Setup container is mapped, to its coupled "Solution"
      // container. Any other source gives null.
      if (source is DataContainerReference dataContainerRef &&
        dataContainerRef.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
      {
        return CommandUtilities.GetOtherCouplingContainer(dataContainerRef, "Solution");
      }

      return null;
    }

    /// <summary>
    /// Adds the mark to the name if the name doesn't already end with the same mark.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="mark">The mark.</param>
    /// <returns>System.String.</returns>
    private static string AddMarkToName(string name, string mark)
    {
      if (name.EndsWith(mark, StringComparison.Ordinal))
        return name;

      return name + mark;
    }

    private static Set<DataReference> GetLinkedRegions(IEnumerable<DataReference> dataTransfers)
    {
      var container = dataTransfers.First().Container;
      using (Commands.CurrentContext.AsQueryContext.ContainerReadLock(container))
      {
        // The Set removes duplicates, so a region shared by several selected transfers is listed
        // once.
        var linkedRegions = new Set<DataReference>();
        foreach (var dataTransfer in dataTransfers)
        {
          var dataTransferEntity = Commands.CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(dataTransfer);
          if (dataTransferEntity.SourceRegion != null)
            linkedRegions.Add(dataTransferEntity.SourceRegion);
          if (dataTransferEntity.TargetRegion != null)
            linkedRegions.Add(dataTransferEntity.TargetRegion);
        }

        return linkedRegions;
      }
    }

    private static Set<DataReference> GetLinkedDataTransfers(ICollection<DataReference> selections)
    {
      var container = selections.First().Container;

      List<DataReference> participants = new List<DataReference>();
      List<DataReference> regions= new List<DataReference>();
      // Anything that is not a region is treated as a participant.
      foreach (var obj in selections)
      {
        if (obj.Type == "SystemCouplingRegion")
          regions.Add(obj);
        else
          participants.Add(obj);
      }

      using (Commands.CurrentContext.AsQueryContext.ContainerReadLock(container))
      {
        var allDataTransfers = DataTransferUtilities.GetAllDataTransfers(container);
        var result = new Set<DataReference>(allDataTransfers);
        // For each selected region or participant, collects the data transfers that touch it as
        // source or target.
        var dataTransferSets = new Dictionary<DataReference, Set<DataReference>>();

        foreach (var dataTransfer in allDataTransfers)
        {
          var dataTransferEntity = Commands.CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(dataTransfer);
          if (regions.Contains(dataTransferEntity.SourceRegion))
          {
            if (dataTransferSets.ContainsKey(dataTransferEntity.SourceRegion))
              dataTransferSets[dataTransferEntity.SourceRegion].Add(dataTransfer);
            else
              dataTransferSets[dataTransferEntity.SourceRegion] = new Set<DataReference>(dataTransfer);
          }

          if (regions.Contains(dataTransferEntity.TargetRegion))
          {
            if (dataTransferSets.ContainsKey(dataTransferEntity.TargetRegion))
              dataTransferSets[dataTransferEntity.TargetRegion].Add(dataTransfer);
            else
              dataTransferSets[dataTransferEntity.TargetRegion] = new Set<DataReference>(dataTransfer);
          }

          if (participants.Contains(dataTransferEntity.SourceParticipant))
          {
            if (dataTransferSets.ContainsKey(dataTransferEntity.SourceParticipant))
              dataTransferSets[dataTransferEntity.SourceParticipant].Add(dataTransfer);
            else
              dataTransferSets[dataTransferEntity.SourceParticipant] = new Set<DataReference>(dataTransfer);
          }

          if (participants.Contains(dataTransferEntity.TargetParticipant))
          {
            if (dataTransferSets.ContainsKey(dataTransferEntity.TargetParticipant))
              dataTransferSets[dataTransferEntity.TargetParticipant].Add(dataTransfer);
            else
              dataTransferSets[dataTransferEntity.TargetParticipant] = new Set<DataReference>(dataTransfer);
          }
        }

        // If any selected item touches no transfer, the key count does not match the selection
        // count and nothing is highlighted. Otherwise the result is the intersection: selecting
        // participant A and region R leaves only the transfers that involve both.
        if (dataTransferSets.Count == 0 || selections.Count != dataTransferSets.Count)
          result.Clear();
        else
        {
          foreach (var dataTransferSet in dataTransferSets.Values)
            result = result.Intersection(dataTransferSet);
        }

        return result;
      }
    }

    private static bool Visible(GridViewRow row)
    {
      // Walks up through the enclosing groups while each one is expanded. The walk stops at a
      // top-level row, which is visible, or at a collapsed group, which is not.
      for (; row.AssociatedGroups.MemberOf != null && row.AssociatedGroups.MemberOf.IsExpanded; row = row.AssociatedGroups.MemberOf.Parent)
      { }

      return row.AssociatedGroups.MemberOf == null;

    }
  }
}
