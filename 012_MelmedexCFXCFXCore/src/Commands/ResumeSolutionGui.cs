/*
 * Adds a "Continue Calculation" operation for CFX solution containers. GuiItemCallBack enables it
 * only when the first CFXSolutionProperties object has a ResultsFile and the container's first
 * component is Paused or Stopped. Visible is changed only when no container is selected, when it
 * is set to false. The base class supplies the invoke behavior, and ContainerType is the only
 * setting given here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.Solving.Gui;
using Melmedex.Addins.Infrastructure.StaticHelpers;
namespace Melmedex.CFX.CFXCore.Commands
{
  [GuiOperation("Continue Calculation", ImageName = "lightningYellow", AllowNestedOperations = true)]
  [Melmedex.UI.Attributes.Visibility(Melmedex.UI.Attributes.AttributeOptions.InSchematicPopup | Melmedex.UI.Attributes.AttributeOptions.InSchematicProcessMenu)]
  [ContextMenuEntry(Priority = 53.01f)]
  public class ResumeSolutionGui : UpdateSolutionGuiOperationBase
  {
    #region Public Methods
    protected override String ContainerType
    {
      get
      {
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

      bool hasResults = false;

      using (guiInformation.QueryContext.ContainerReadLock(dcREF))
      {
        foreach (var propRef in guiInformation.QueryContext.Project.GetDataReferencesByType(dcREF,
          "CFXSolutionProperties"))
        {
          // Any non-null ResultsFile value counts as having results; only the first properties
          // object is read.
          hasResults = (guiInformation.QueryContext.Project.GetProperty(propRef,
            "ResultsFile") != null);
          break;
        }
      }

      bool isUpToDate = false;
      IEnumerable<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(
        guiInformation.QueryContext, dcREF, false);

      if (components.Count() == 0)
      {
        return;
      }

      ComponentState Comp1State = GetComponentStateQuery.InvokeAndWait(guiInformation.QueryContext, components.ElementAt(0));
      // Only the first component decides; for example, Stopped gives true, while Solved gives
      // false.
      if (Comp1State.State == State.Paused || Comp1State.State == State.Stopped)
      {
        isUpToDate = true;
      }
      // Both conditions must hold: a Paused component with no ResultsFile still leaves the entry
      // disabled.
      guiInformation.Enabled = (hasResults == true ? isUpToDate : false);

    }
    #endregion
  }
}
