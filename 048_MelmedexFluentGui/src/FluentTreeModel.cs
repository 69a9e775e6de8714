using System.Collections.Generic;
using System.ComponentModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;
using Melmedex.ProjectSchematic;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;

namespace Melmedex.Fluent.Gui
{
  /// <summary>
  /// The TreeModel for the Outline Tree View.
  /// </summary>
  public class FluentTreeModel : TreeModel
  {
    private DataContainerReference containerReference;
    private DataView view;

    public FluentTreeModel ()
    {
    }

    public DataContainerReference ContainerReference
    {
      get { return containerReference; }
      set { containerReference = value; }
    }
    /// <summary>
    /// Get or set the <see cref="DataView"/> the tree exists on.
    /// </summary>
    public DataView View
    {
      get { return view; }
      set { view = value; }
    }

    /// <summary>
    /// Gets the column labels list.
    /// </summary>
    /// <value>
    /// The column labels list.
    /// </value>
    public override List<string> ColumnLabels
    {
      get
      {
        return new List<string>();
      }
    }

    /// <summary>
    /// Gets the roots.
    /// </summary>
    /// <param name="treeContext">The tree context.</param>
    /// <returns></returns>
    public override IEnumerable<TreeNodeInfo> GetRoots (object treeContext)
    {
      DataContainerReference dContRef =
        treeContext as DataContainerReference;
      if (dContRef != null)
      {
        if (dContRef.IsAlive)
        {
          string dCType =
            CurrentContext.AsQueryContext.Project.GetContainerType(dContRef);

          if (dCType == "Melmedex.Fluent.Addin:SolutionContainer")
          {
            // The container is remembered here because GetChildren yields nothing until a root has
            // been built for a live solution container.
            containerReference = dContRef;
            // A null parent makes the design point node a top-level node; it is read-only and
            // carries no data reference or container.
            yield return AddNode(null, FluentTreeNodeType.DesignPoints,
                                 null, Message.Format("Design Point"), null,
                                 true, null);
          }
        }
      }
    }

    /// <summary>
    /// Gets the children.
    /// </summary>
    /// <param name="parent">The parent.</param>
    /// <returns></returns>
    public override IEnumerable<TreeNodeInfo> GetChildren (TreeNodeInfo parent)
    {
      // Children are only produced after GetRoots has accepted a container; before that every node
      // reports no children.
      if (parent != null && containerReference != null)
      {
        FluentTagInfo tag = parent.Tag as FluentTagInfo;
        // Nodes whose tag is not a FluentTagInfo have no children in this tree.
        if (tag == null)
          yield break;

        switch (tag.NodeType)
        {
          case FluentTreeNodeType.Solution:
            yield return AddNode(tag, FluentTreeNodeType.ChartMonitors, null,
            Message.Format("Solution Monitors"),
                  "filemonitor", true, tag.container);
            yield break;

          // Charts are read under the container read lock, so the entities cannot change while the
          // child nodes are being built.
          case FluentTreeNodeType.ChartMonitors:
                       DataObjectContainer dataContainer =
            (DataObjectContainer)CurrentContext.AsQueryContext.Project.
              GetContainerObject(tag.container, Addin.containerKey);

            // The chart references are fetched before the lock is taken and are enumerated inside
            // it.
            IEnumerable<DataReference> chartRefs =
            ProjectSchematicHelper.GetDataReferencesByType(
              CurrentContext.AsQueryContext, tag.container,
              "ConvergenceChart");

            using (CurrentContext.AsQueryContext.
                                  ContainerReadLock(tag.container))
            {
              foreach (DataReference chartRef in chartRefs)
              {
                // TryBind may return null for a reference that no longer binds; such references
                // are skipped.
                ConvergenceChartEntity entity =
                  CurrentContext.AsQueryContext.
                  Project.TryBind<ConvergenceChartEntity>(chartRef);
                if (entity == null)
                  continue;

                // Chart nodes are editable, since readOnly is false, which lets SetCellData rename
                // them.
                TreeNodeInfo child  = AddNode(tag,
                             FluentTreeNodeType.ChartMonitor, chartRef,
                             entity.DisplayText, 
                             "ConvergenceChart",                        
                             false, tag.container);
                // Charts and variables can be edited while the project is busy, unlike the
                // read-only grouping nodes.
                child.CanEditDuringBusy = true;
                yield return child;
              }
            }
            yield break;

          // Variables are enumerated without taking a container read lock.
          case FluentTreeNodeType.ChartMonitor:
            ConvergenceChartEntity entityself = CurrentContext.AsQueryContext.
              Project.TryBind<ConvergenceChartEntity>(tag.DataReference);
            if (entityself == null)
              yield break;
            foreach (DataReference varRef in entityself.Variables)
            {
              ChartVariableEntity varEntity =
              CurrentContext.AsQueryContext.Project.
              TryBind<ChartVariableEntity>(varRef);
              if (varEntity == null)
                continue;
              TreeNodeInfo child  = AddNode(tag,
                           FluentTreeNodeType.ChartVariable, varRef,
                           varEntity.DisplayText, "ConvergenceChartVariable", false, tag.container);
              child.CanEditDuringBusy = true;
              yield return child;
            }
            yield break;

          // Every solution container in the project is listed, not only the one the tree was
          // rooted on, so one design point node groups all systems.
          case FluentTreeNodeType.DesignPoints:
            foreach (DataContainerReference solutionContainer in
              CurrentContext.AsQueryContext.Project.
                GetContainersByType("Melmedex.Fluent.Addin:SolutionContainer"))
            {
              // Solution nodes have no parent tag but keep their own container, which their chart
              // monitor children inherit.
              yield return AddNode(null, FluentTreeNodeType.Solution, null,
                Message.Format(Addin.SystemNameWithCoordinate(solutionContainer)),
                "solution", true, solutionContainer);
            }
            yield break;
        }
      }
    }

    #region DragDrop
    /// <summary>
    /// Called when [drag drop].
    /// </summary>
    /// <param name="args">The <see cref="Melmedex.UI.Toolkit.DragEventArgs"/> instance containing the event data.</param>
    /// <param name="view">The view.</param>
    /// <param name="nodeAtMouse">The node at mouse.</param>
    public override void OnDragDrop (DragEventArgs args, View view,
                                     TreeNodeInfo nodeAtMouse)
    {
    }
    /// <summary>
    /// Called when [drag enter].
    /// </summary>
    /// <param name="args">The <see cref="Melmedex.UI.Toolkit.DragEventArgs"/> instance containing the event data.</param>
    /// <param name="view">The view.</param>
    /// <param name="nodeAtMouse">The node at mouse.</param>
    /// <returns></returns>
    public override bool OnDragEnter (DragEventArgs args, View view,
                                      TreeNodeInfo nodeAtMouse)
    {
      // Returning false refuses every drag, so the empty drop and move handlers are never reached
      // with real data.
      return false;
    }
    /// <summary>
    /// Called when [drag move].
    /// </summary>
    /// <param name="args">The <see cref="Melmedex.UI.Toolkit.DragEventArgs"/> instance containing the event data.</param>
    /// <param name="view">The view.</param>
    /// <param name="nodeAtMouse">The node at mouse.</param>
    public override void OnDragMove (DragEventArgs args, View view,
                                     TreeNodeInfo nodeAtMouse)
    {
    }

    /// <summary>
    /// Gets the copy option.
    /// </summary>
    /// <param name="args">The <see cref="Melmedex.UI.Views.TreeModelClipboardOperationArgs"/> instance containing the event data.</param>
    public override void GetCopyOption (TreeModelClipboardOperationArgs args)
    {
      // Copy and paste are both turned off for every node.
      args.AllowedOperation = ClipboardOption.None;
    }
    /// <summary>
    /// Gets the paste option.
    /// </summary>
    /// <param name="args">The <see cref="Melmedex.UI.Views.TreeModelClipboardOperationArgs"/> instance containing the event data.</param>
    public override void GetPasteOption (TreeModelClipboardOperationArgs args)
    {
      args.AllowedOperation = ClipboardOption.None;
    }
    #endregion

    /// <summary>
    /// This overload leaves the node with no state icon and no tooltip.
    /// </summary>
    private static TreeNodeInfo AddNode (FluentTagInfo parent,
            FluentTreeNodeType type,
            DataReference
            dataReference, string displayText,
            string icon, bool readOnly,
            DataContainerReference
            dCont)

    {
      return AddNode(parent, type, dataReference, displayText, icon, readOnly, null, null,
                dCont);
    }

    private static TreeNodeInfo AddNode (FluentTagInfo parent,
            FluentTreeNodeType type,
            DataReference
            dataReference, string displayText,
            string icon, bool readOnly,
            string stateIcon,
            string toolTipText,
            DataContainerReference
            dCont)

    {
      // Every node gets the read-only cell colour, whether or not it is editable.
      TreeNodeInfo node = new TreeNodeInfo(
        parent, icon)
      {
        Tag = new FluentTagInfo(parent, type, dataReference, dCont),
        DisplayText = displayText,
        ReadOnly = readOnly,
        BackColor = TableView.ReadOnlyCellColor
      };
      // Empty or null strings leave the node's default state image and tooltip as they are.
      if (!string.IsNullOrEmpty(stateIcon))
      { node.StateImage = stateIcon; }

      if (!string.IsNullOrEmpty(toolTipText))
      { node.ToolTipText = toolTipText; }

      return node;
    }
  }
}
