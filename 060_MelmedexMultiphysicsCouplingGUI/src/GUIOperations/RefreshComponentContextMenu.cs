/*
 * Refreshes the Solution component of the coupling system whose setup tab is open, from the Data
 * view's context menu. Both GetContainerReference overloads accept only a single Solution node
 * selected in the Data view while the current tab's source is a Setup container. Invoke and
 * CanEnable resolve the same chain: setup container, its first component, that component's system,
 * and the system's component named Solution. Invoke refreshes the result through the command
 * context. CanEnable queries it through the query context to decide whether the entry is enabled.
 */
using Melmedex.UI.Attributes;
using Melmedex.MultiphysicsCoupling.Core;
using System;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.UI.Interfaces;
using Melmedex.MultiphysicsCoupling.GUI.Models;
using Melmedex.MultiphysicsCoupling.GUI;
using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
  [GuiOperation("Refresh", ImageName = "refresh", AllowNestedOperations = true, IsNestableOperation=false)]
  [ContextMenuEntry(Priority = 30.5f)]
  [Visibility(AttributeOptions.Workspace)]
  public class RefreshComponentContextMenu : GuiOperation
  {
    public override void Invoke(GuiOperationContext context)
    {
      // Null when the selection is not a single Solution node or the current tab is not a coupling
      // setup; nothing is refreshed then.
      DataContainerReference containerReference = GetContainerReference(context);
      if ( containerReference == null)
      {
        return;
      }
      // The container's first component is only used to find the owning system, so the container
      // must have at least one component.
      ReadOnlyCollection<DataReference> data = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, containerReference);
      DataReference systemDataReference = GetSystemForComponentQuery.InvokeAndWait(context.CommandContext, data[0]);
      // The component named Solution is taken from the system, not from the container directly,
      // and it is the one that gets refreshed.
      DataReference def2 = GetComponentQuery.InvokeAndWait(context.CommandContext, systemDataReference, @"Solution");

      // Runs with the command context and waits for completion; CanEnable performs the same
      // lookups read-only through the query context.
      RefreshComponentCommand.InvokeAndWait(context.CommandContext, def2);
    }
    public override void GuiItemCallBack(GuiInformationContext context)
    {
    	// Hidden unless a single Solution node is selected in the Data view.
    	context.Visible = context.Enabled = false;
    	if (context.View != null && context.View.Name == "Data") {
    		SCTagInfo result = context.View.GetSingleUISelection<SCTagInfo>();
    		if (result != null && result.NodeType == SCTreeNodeType.Solution) {
    			// Visible is set before the container test. So a Solution node under a non-setup
    			// tab shows the entry greyed out rather than hidden.
    			context.Visible = true;
    			DataContainerReference containerReference = GetContainerReference(context);
    			if ( containerReference == null)
			      {
			        return;
			      }
    			// Enabled only when the component-level rules in CanEnable also pass.
    			if (CanEnable(context)) {
    				context.Enabled = true;
    			}
    		}
    	}
    }
    /// <summary>
    /// Virtual, so a derived operation can substitute its own rule. It returns true only when three
    /// conditions hold: the Solution component can be updated, its display state is NeedsUpdate,
    /// and its system is not in use. For example, an updatable but UpToDate component gives false.
    /// </summary>
    internal virtual bool CanEnable(GuiInformationContext context)
    {
      DataContainerReference containerReference = GetContainerReference(context);
      if ( containerReference == null)
      {
        return false;
      }
      ReadOnlyCollection<DataReference> data = GetComponentsForContainerQuery.InvokeAndWait(context.QueryContext, containerReference);
      DataReference systemDataReference = GetSystemForComponentQuery.InvokeAndWait(context.QueryContext, data[0]);
      DataReference def2 = GetComponentQuery.InvokeAndWait(context.QueryContext, systemDataReference, @"Solution");
      if (!CanUpdateComponentQuery.InvokeAndWait(context.QueryContext, def2) || GetComponentDisplayStateQuery.InvokeAndWait(context.QueryContext, def2).State != Melmedex.ProjectSchematic.State.NeedsUpdate || IsSystemInUseQuery.InvokeAndWait(context.QueryContext, systemDataReference))
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// Repeats the view and selection checks itself, so it is self-contained for any caller, and it
    /// yields null whenever any check fails.
    /// </summary>
    static DataContainerReference GetContainerReference(GuiInformationContext context)
    {
      if (context.View != null && context.View.Name == "Data") {
        SCTagInfo result = context.View.GetSingleUISelection<SCTagInfo>();
        if (result != null && result.NodeType == SCTreeNodeType.Solution) {
        	
        	// A missing workspace, current tab or tab source gives null instead of an exception.
        	if (context == null || context.Workspace == null || context.Workspace.CurrentTab == null || context.Workspace.CurrentTab.Source == null)
	        	return null;
	        return GetContainerReference(context.Workspace.CurrentTab.Source);
        }
      }
      return null;
    }
    
    /// <summary>
    /// Same rules as the GuiInformationContext overload; this version serves Invoke, which receives
    /// a GuiOperationContext.
    /// </summary>
    static DataContainerReference GetContainerReference(GuiOperationContext context)
    {
      if (context.View != null && context.View.Name == "Data") {
        SCTagInfo result = context.View.GetSingleUISelection<SCTagInfo>();
        if (result != null && result.NodeType == SCTreeNodeType.Solution) {
        	
        	if (context == null || context.Workspace == null || context.Workspace.CurrentTab == null || context.Workspace.CurrentTab.Source == null)
	        	return null;
	        return GetContainerReference(context.Workspace.CurrentTab.Source);
        }
      }
      return null;
    }
    
    /// <summary>
    /// Accepts only a DataContainerReference whose Type is the coupling Setup type; any other
    /// object, including null, gives null.
    /// </summary>
    static DataContainerReference GetContainerReference(object source)
    {
      DataContainerReference dataRef = source as DataContainerReference;
	    if (dataRef != null && dataRef.Type == @"Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
	    {  
    		return dataRef;
      }
	    return null;
    }
    
  }
}
