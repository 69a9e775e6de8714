/*
 * Provides two context-menu entries that copy launcher settings between a Fluent setup cell and
 * its solution cell. Both Invoke methods read the selected component, take its container and pass
 * it to the same CopyLauncherSettings command with a null third argument, so the two entries
 * differ only in when they are shown. The To Solution entry appears for a setup container whose
 * solution container holds launcher settings not taken from upstream. The To Setup entry appears
 * for a solution container whose settings are not taken from the setup.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

using DataContainerReference = Melmedex.Core.DataModel.ProjectSystem.DataContainerReference;

namespace Melmedex.Fluent.Gui
{
  [GuiOperation("Copy Launcher Settings To Solution", ImageName = "fluent")]
  [Visibility(AttributeOptions.PcsCell | AttributeOptions.MultipleSelection)]
  [ContextMenuEntry(Priority = 2.5f)]
  public class CopyLauncherSettingsToSolution : IGuiOperation
  {
    public void Invoke(GuiOperationContext context)
    {
      // Invoke reads the selection as a component cell, while visibility checks it as a container;
      // with no cell selected, nothing is run.
      IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();
      if (selection == null)
        return;

      DataContainerReference container = selection.Container;
      if (container != null)
      {
        CopyLauncherSettings.InvokeAndWait(context.CommandContext, container, null);
      }
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      // Visibility starts false and becomes true only at the end, so any missing link in the chain
      // below keeps the entry hidden: setup container, its solution container, the
      // FluentLauncherSettings entity or the bound RunSettings.
      context.Visible = false;

      if (context.View.Name != "ProjectSchematic") return;
      DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
      if (container == null) return;

      if (!Utilities.IsFluentSetupContainer(container, context.QueryContext)) return;
      DataContainerReference solutionContext = Utilities.GetSolutionContainer(context.QueryContext, container);
      if (solutionContext == null) return;

      DataReference solutionLSData = Utilities.GetEntity(solutionContext, "FluentLauncherSettings", context.QueryContext);
      if (solutionLSData == null) return;

      RunSettings solutionLSSettings = DataModelHelper.TryBind<RunSettings>(context.QueryContext, solutionLSData);
      if (solutionLSSettings == null) return;
      // The entry is shown only when the solution keeps its own settings; when it already uses
      // upstream settings, the entry stays hidden.
      if (!solutionLSSettings.UseUpstreamLauncherSettings)
      {
        context.Visible = true;
      }
    }
  }

  [GuiOperation("Copy Launcher Settings To Setup", ImageName = "fluent")]
  [Visibility(AttributeOptions.PcsCell | AttributeOptions.MultipleSelection)]
  [ContextMenuEntry(Priority = 2.5f)]
  public class CopyLauncherSettingsToSetup : IGuiOperation
  {
    public void Invoke(GuiOperationContext context)
    {
      IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();
      if (selection == null)
        return;

      DataContainerReference container = selection.Container;
      if (container != null)
      {
        CopyLauncherSettings.InvokeAndWait(context.CommandContext, container, null);
      }
    }

    /// <summary>
    /// Visible is cleared before the solution check, so it stays hidden unless the container is a
    /// solution cell that does not already use the setup settings.
    /// </summary>
    public void GuiItemCallBack(GuiInformationContext context)
    {
      if (context.View.Name != "ProjectSchematic")
      {
        context.Visible = false;
        return;
      }
      DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
      if (container == null)
      {
        context.Visible = false;
        return;
      }

      context.Visible = false;
      bool isSolutionContainer = Utilities.IsFluentSolutionContainer(container, context.QueryContext);

      if (isSolutionContainer)
      {
        // A true result leaves the entry hidden; only false shows it.
        bool solutionLSSettings = Query.IsUseSetupSettings.InvokeAndWait(context.QueryContext, container);
        if (!solutionLSSettings)
        {
          context.Visible = true;
        }
      }
    }
  }
}
