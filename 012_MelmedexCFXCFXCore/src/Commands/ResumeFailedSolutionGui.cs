/*
 * Adds a schematic operation that reruns a CFX solution from a backup results file.
 * GuiItemCallBack shows and enables it only when the selected solution container's first component
 * is Solved or UpToDate and a backup results file can be found. PreInvokeCallback sets
 * ContinueFromBakFile on the first CFXSolutionProperties object before the base class runs the
 * update. PostInvokeCallback sets it back to false afterwards, so later ordinary updates do not
 * resume from the backup. GetBakResultsFile finds that file by following the FailedRun property to
 * its BakResultsFile property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Gui;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;

namespace Melmedex.CFX.CFXCore.Commands
{
  [GuiOperation("Resume Solution From Backup", ImageName = "lightningYellow", AllowNestedOperations = true)]
  [Melmedex.UI.Attributes.Visibility(Melmedex.UI.Attributes.AttributeOptions.InSchematicContainerPopup | Melmedex.UI.Attributes.AttributeOptions.InSchematicProcessMenu)]
  [ContextMenuEntry(Priority = 53.01f)]
  public class ResumeFailedSolutionGui : UpdateSolutionGuiOperationBase
  {
    #region Abstract Properties, Methods, Events and Delegates
    protected override String ContainerType
    {
      get
      {
        // Tells the base class which container type this operation works on; it is the same string
        // used for the selection lookup below.
        return "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer";
      }
    }

    public override void GuiItemCallBack(
        Melmedex.UI.GuiInformationContext guiInformation)
    {
      DataContainerReference dcREF = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View,
        guiInformation.QueryContext.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");

      if (dcREF == null)
      {
        guiInformation.Visible = false;
        return;
      }

      bool isUpToDate = false;
      IEnumerable<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(
        guiInformation.QueryContext, dcREF, false);

      // With no components, the method returns without changing Visible or Enabled.
      if (components.Count() == 0)
      {
        return;
      }

      // Only the first component's state is checked; for example, a first component in Solved plus
      // an existing backup file gives true.
      ComponentState Comp1State = GetComponentStateQuery.InvokeAndWait(guiInformation.QueryContext, components.ElementAt(0));
      if (Comp1State.State == Melmedex.ProjectSchematic.State.Solved || Comp1State.State == Melmedex.ProjectSchematic.State.UpToDate)
      {
        if (HasBakResultsFile(guiInformation.QueryContext, dcREF))
        {
          isUpToDate = true;
        }
      }
      guiInformation.Enabled = isUpToDate;
      guiInformation.Visible = isUpToDate;

    }

    protected override bool PreInvokeCallback(
        GuiOperationContext context, DataContainerReference selectedContainerReference)
    {
      CFXSolutionSource solutionSource;

      using (context.CommandContext.ContainerReadLock(selectedContainerReference))
      {
        foreach (DataReference propRef in context.CommandContext.Project.GetDataReferencesByType(
            selectedContainerReference, "CFXSolutionProperties"))
        {
          solutionSource = context.CommandContext.Project.TryBind<CFXSolutionSource>(propRef);
          // Only the first CFXSolutionProperties object is changed, because the loop breaks after
          // one pass.
          solutionSource.ContinueFromBakFile = true;
          break;
        }
      }
      // Always returns true.
      return true;
    }

    protected override void PostInvokeCallback(GuiOperationContext context,
                                         DataContainerReference selectedContainerReference)
    {
      CFXSolutionSource solutionSource;

      using (context.CommandContext.ContainerReadLock(selectedContainerReference))
      {
        foreach (DataReference propRef in context.CommandContext.Project.GetDataReferencesByType(
            selectedContainerReference, "CFXSolutionProperties"))
        {
          solutionSource = context.CommandContext.Project.TryBind<CFXSolutionSource>(propRef);
          // This clears the flag set in PreInvokeCallback, on the same first properties object.
          solutionSource.ContinueFromBakFile = false;
          break;
        }
      }
    }

    public static DataReference GetBakResultsFile(Melmedex.Core.Commands.IQueryContext context, DataContainerReference dcref)
    {
      DataReference errorPropRef = null;
      DataReference BakResultsFileDataRef = null;
      using (context.ContainerReadLock(dcref))
      {
        foreach (DataReference propRef in context.Project.GetDataReferencesByType(dcref,
          "CFXSolutionProperties"))
        {
          // A FailedRun value that is missing or is not a DataReference comes back as null, and
          // the method then returns null.
          errorPropRef = context.Project.GetProperty(propRef, "FailedRun") as DataReference;
          if (errorPropRef == null)
          {
            break;
          }
          BakResultsFileDataRef = context.Project.GetProperty(errorPropRef, "BakResultsFile") as DataReference;
          // The break limits the lookup to the first properties object, even if the container has
          // several.
          break;
        }
      }
      return BakResultsFileDataRef;
    }

    public static bool HasBakResultsFile(Melmedex.Core.Commands.IQueryContext context, DataContainerReference dcref)
    {
      // Reports whether the lookup found a file; HasBakResultsFile is true only when the
      // FailedRun-to-BakResultsFile chain resolves.
      return (GetBakResultsFile(context, dcref) != null);
    }
    #endregion
  }

}
