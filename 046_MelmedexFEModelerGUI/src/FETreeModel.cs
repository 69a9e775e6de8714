using Melviren.FEModeler.RemoteItf;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.FEModeler.Core;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.FEModeler.Core.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.UI.Toolkit;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Melmedex.FEModeler.GUI
{
    /// <summary>
    /// Provides data to <see cref="Melmedex.UI.Views.TreeView"/> control.
    /// </summary>
    [TreeModel(MappingName = "Default")]
    [TreeModelEntity("FEMInternalModel", true)]
    public class FETreeModel : TreeModel, IViewModelEvents
    {
        /// <summary>
        /// Gets list of columns to render.
        /// </summary>
        public override List<string> ColumnLabels
        {
            // No extra columns; the tree shows only node text.
            get
            {
                List<string> column = new List<string>();
                return column;
            }
        }

        /// <summary>
        /// Retrieves children to display in tree.
        /// </summary>
        /// <param name="parent">Parent node reference.</param>
        /// <returns>Enumerable collection of nodes to display as children of parent.</returns>
        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            // Matched by display text, so this must equal the label given to the root in GetRoots.
            if (parent.DisplayText == Message.Format("Assembly Mesh"))
            {
                DataReference entity = parent.Tag as DataReference;
                // Children follow the InputMeshes list order, which is the order drag and drop
                // changes.
                List<DataReference> inputMeshes = DataModelHelper.GetProperty<List<DataReference>>(
                                                      CurrentContext.AsCommandContext, entity, "InputMeshes");
                foreach (DataReference inputMesh in inputMeshes)
                {
                    InputMeshObject inputMeshObject = DataModelHelper.TryBind<InputMeshObject>(
                                                          CurrentContext.AsCommandContext, inputMesh);
                    TreeNodeInfo inputMeshNode = new TreeNodeInfo(inputMesh,
                        inputMeshObject.GetAssociatedIconName()) { DisplayText = inputMeshObject.GetDisplayText() };
                    yield return inputMeshNode;
                }
            }
            yield break;
        }

        /// <summary>
        /// Retrieves root nodes to display in tree.
        /// </summary>
        /// <param name="treeContext">The object from which the children are retrieved.</param>
        /// <returns>Enumerable collection of root nodes to display in tree.</returns>
        public override IEnumerable<TreeNodeInfo> GetRoots(object treeContext)
        {
            // Any tree context that is not a container yields no nodes.
            DataContainerReference container = treeContext as DataContainerReference;

            List<TreeNodeInfo> roots = new List<TreeNodeInfo>();

            // Return no nodes when container is none or not a FE Modeler cell.
            if (container == null || !CurrentContext.AsQueryContext.Project.GetContainerType(container).Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
                return roots;

            DataReference femModel = Melmedex.FEModeler.Core.Addin.GetFEMModel(CurrentContext.AsQueryContext, container);
            
            // This label is what GetChildren looks for to list the input meshes.
            TreeNodeInfo femMesh = new TreeNodeInfo(femModel, "model")
                                        { DisplayText = Message.Format("Assembly Mesh")};
            roots.Add(femMesh);
            return roots;
        }

        #region IViewModelEvents Members

        /// <summary>
        /// On Drag Drop Implementation - Reorders the input meshes.
        /// </summary>
        /// <param name="args">the drag event arguments</param>
        /// <param name="view">the view containing the nodes</param>
        /// <param name="nodeAtMouse">the node at the current mouse cursor's location</param>
        public override void OnDragDrop(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            //only works for input meshes
            if (!Addin.IsFEMContainerSelected(view))
                return;


            // Checked again at drop time because the drag position may have changed since the last
            // move.
            if (IsValidDragDrop(args, view, nodeAtMouse, out DataReference dragRef, out DataReference dropRef))
            {
                // Runs as a named operation; the view is refreshed afterwards so the new mesh
                // order shows.
                view.InvokeOperation("FEModeler OnDragDrop", delegate()
                {
                    SwitchInputMeshOrderInvoker.InvokeAndWait(CurrentContext.AsCommandContext, dragRef, dropRef);
                    ((TableView) view).TableModel.NotifyObservers(ViewModelEvent.UPDATE);
                });
            }
        }

        /// <summary>
        /// On Drag Enter Implementation - Does nothing
        /// </summary>
        /// <param name="args">the drag event arguments</param>
        /// <param name="view">the view containing the nodes</param>
        /// <param name="nodeAtMouse">the node at the current mouse cursor's location</param>
        /// <returns>always returns true</returns>
        public override bool OnDragEnter(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        { 
            // Accepts every enter; OnDragMove decides whether a drop is allowed.
            return true;
        }

        /// <summary>
        /// On Drag Move - sets the drop effect for the current window
        /// </summary>
        /// <param name="args">the drag event arguments</param>
        /// <param name="view">the view containing the nodes</param>
        /// <param name="nodeAtMouse">the node at the current mouse cursor's location</param>
        public override void OnDragMove(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            //only works for input meshes
            if (!Addin.IsFEMContainerSelected(view))
                return;

            //default
            args.Effect = DragDropEffects.None;

            //we are over a valid drop node
            if (IsValidDragDrop(args, view, nodeAtMouse, out DataReference dragRef, out DataReference dropRef))
            {
                // Move is shown only over another input mesh; everywhere else the effect stays
                // None.
                args.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Helper function to check if the drag and drop operation is valid
        /// </summary>
        /// <param name="args">the drag event args</param>
        /// <param name="view">the view containing the nodes</param>
        /// <param name="nodeAtMouse">the node at the current mouse cursor's location, may be null</param>
        /// <param name="dragRef">the dragged node</param>
        /// <param name="dropRef">the node on which the node is being dropped, may be null</param>
        /// <returns>true if the operation is valid</returns>
        private bool IsValidDragDrop(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse, out DataReference dragRef, out DataReference dropRef)
        {
            dragRef = null;
            dropRef = null;
            bool validOperation = false;

            // Nothing under the cursor means no drop target.
            if (nodeAtMouse == null)
                return validOperation;

            // Drag data that is not a DataReference gives null and the drop is rejected.
            dragRef = (DataReference)args.Data.GetData(typeof(DataReference));


            if (dragRef != null)
            {
                dropRef = nodeAtMouse.Tag as DataReference;

                // Type checks run under a read lock on the dragged item's container.
                using (((IReadLockContainer)CurrentContext.AsCommandContext).ContainerReadLock(dragRef.Container))
                {
                    // Dropping a mesh on itself or on a non-mesh node is rejected; both ends must
                    // be input meshes.
                    validOperation = ((dragRef != dropRef) && CurrentContext.AsCommandContext.Project.Implements<InputMeshObject>(dragRef) && CurrentContext.AsCommandContext.Project.Implements<InputMeshObject>(dropRef));
                }
            }

            return validOperation;
        }
        #endregion
    }
}
