using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.MELMEDEX.Commands;
using Melmedex.MELMEDEX.Core;
using Melmedex.MELMEDEX.Core.DataTransfer;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;

namespace Melmedex.MELMEDEX.GUI
{
    /// <summary>
    /// Manages the tree on the MELMEDEX outline
    /// </summary>
    public class DataTreeModel : TreeModel
    {
        private DataContainerReference container;
        private TreeTableAdapter treeTableAdapter;
 
        /// <summary>
        /// The container for the MELMEDEX page.
        /// </summary>
        public DataContainerReference Container
        {
            get { return container; }
            set { container = value; }
        }

        /// <summary>
        /// The column labels for this model.
        /// </summary>
        public override List<string> ColumnLabels
        {
            get
            {
                return new List<string> { Message.Format("Step") };
            }
        }

        /// <summary>
        /// Returns the tree table adapter 
        /// </summary>
        public TreeTableAdapter TreeTableAdapter
        {
            get { return treeTableAdapter; }
            set { treeTableAdapter = value; }
        }

        /// <summary>
        /// Gets the children of the specified tree node.
        /// </summary>
        /// <param name="parent">The parent to provide children for.</param>
        /// <returns>The child nodes.</returns>
        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            return Enumerable.Empty<TreeNodeInfo>();
        }

        /// <summary>
        /// Gets the root nodes for this tree
        /// </summary>
        /// <param name="treeContext">The context for the tree.</param>
        /// <returns>The nodes to use as roots.</returns>
        public override IEnumerable<TreeNodeInfo> GetRoots(object treeContext)
        {
            // The field is copied to a local so every check and bind below works on one reference
            // even if Container is reassigned meanwhile.
            DataContainerReference drefContainer = container;
            var rootNodeInfo = new List<TreeNodeInfo>();

            // An empty list, not null, is returned when there is no live container, so the outline
            // shows no rows.
            if (drefContainer == null || !drefContainer.IsAlive)
                return rootNodeInfo;

            // If this is not an MELMEDEX setup container then abort
            if (CurrentContext.AsCommandContext.Project.GetContainerType(drefContainer) != "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup")
                return rootNodeInfo;

            // The launch row always comes first; its cell index 1 is taken, so file rows start
            // numbering at 2.
            DataReference dref = Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", drefContainer);
            TreeNodeInfo info = new TreeNodeInfo(dref, "MELMEDEX")
            {
                DisplayText = Message.Format("ID_Outline_LaunchMELMEDEX"),
                Cells = new List<TableCellInfo>
                {
                    // Launch MELMEDEX
                    new TableCellInfo(1, true)
                }
            };
            rootNodeInfo.Add(info);

            //
            // Add reference and input files
            //
            Melmedex.MELMEDEX.DataModel.SetupDataObject obj;
            // The read lock covers the bind and every file lookup, so the reference and input
            // lists are read in one consistent state.
            using (CurrentContext.AsQueryContext.ContainerReadLock(drefContainer))
            {
                obj = CurrentContext.AsQueryContext.Project.Bind<SetupDataObject>(dref);
                var pipeLine = new SortedList<int, TreeNodeInfo>();
                // Row indices run on from the launch row's index 1 and go up by one per added
                // file, across both lists. With two reference files and one input file the rows
                // get 2, 3 and 4.
                int nRowIndex = 2;
                // Reference files are added before input files, so they always sit above them in
                // the tree.
                foreach (DataReference fileDataReference in obj.ReferenceFiles)
                {
                    var drefFile = CurrentContext.AsQueryContext.Project.TryBind<Melmedex.MELMEDEX.DataModel.IMelmedexReferenceFile>(fileDataReference);
                    var drefTransfer = CurrentContext.AsQueryContext.Project.TryBind<DataTransferDataObject>(fileDataReference);

                    // A file whose transfer object is marked deleted is skipped and uses no row
                    // index.
                    if (drefTransfer != null && drefTransfer.Deleted)
                        continue;

                    // An entry that binds to neither a reference file nor a deleted transfer is
                    // also skipped without using an index.
                    if (drefFile != null)
                    {
                        info = new TreeNodeInfo(fileDataReference, "file")
                        {
                            DisplayText = Message.Format("Reference \"{0}\"", drefFile.GetDisplayName(CurrentContext.AsQueryContext)),
                            Cells = new List<TableCellInfo>
                            {
                                new TableCellInfo(nRowIndex, true)
                            }
                        };
                        // Keys are unique because the index only goes up, so Add never throws on a
                        // duplicate key.
                        pipeLine.Add(nRowIndex++, info);
                    }
                }

                // Input files are listed in the stored order of InputFiles; drag and drop changes
                // that order through SwitchInputOrderCommand.
                foreach (DataReference fileDataReference in obj.InputFiles)
                {
                    var drefFile = CurrentContext.AsQueryContext.Project.TryBind<Melmedex.MELMEDEX.DataModel.IMelmedexInputFile>(fileDataReference);
                    var drefTransfer = CurrentContext.AsQueryContext.Project.TryBind<DataTransferDataObject>(fileDataReference);

                    if (drefTransfer != null && drefTransfer.Deleted)
                        continue;

                    if (drefFile != null)
                    {
                        info = new TreeNodeInfo(fileDataReference, "file")
                        {
                            DisplayText = Message.Format("Process \"{0}\"", drefFile.GetDisplayName(CurrentContext.AsQueryContext)),
                            Cells = new List<TableCellInfo>
                            {
                                new TableCellInfo(nRowIndex, true)
                            }
                        };

                        pipeLine.Add(nRowIndex++, info);
                    }
                }

                // The sorted list yields rows in index order, which is the order they were added.
                foreach (TreeNodeInfo node in pipeLine.Values)
                {
                    rootNodeInfo.Add(node);
                }
            }

            return rootNodeInfo;
        }

        /// <summary>
        /// Updates the tree model based on a drag drop operation.
        /// </summary>
        /// <param name="args">The drag drop args.</param>
        /// <param name="view">The associated view.</param>
        /// <param name="nodeAtMouse">The model tree node at the mouse position.</param>
        public override void OnDragDrop(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            // Drops are ignored unless a setup is selected in the view.
            if (!GUIFilters.IsMELMEDEXSetupSelected(view))
                return;

            DataReference dragRef;
            DataReference dropRef;

            if (IsValidDragDrop(args, nodeAtMouse, out dragRef, out dropRef))
            {
                // The order switch runs as a named view operation, and the table is told to update
                // only after the command has finished.
                view.InvokeOperation("MELMEDEX OnDragDrop",
                    () =>
                    {
                        SwitchInputOrderCommand.InvokeAndWait(CurrentContext.AsCommandContext, dragRef, dropRef);
                        ((TableView)view).TableModel.NotifyObservers(ViewModelEvent.UPDATE);
                    });
            }
        }

        /// <summary>
        /// If this ViewModel wants to take part in the Drag-and-Drop operations
        /// OnDragDrop is where action happens.
        /// OnDragEnter, OnDragMove and OnDragComplete are optional.
        /// This function always returns true.
        /// </summary>
        /// <param name="args">DragEventArgs.</param>
        /// <param name="view">View.</param>
        /// <param name="nodeAtMouse">TreeNodeInfo.</param>
        public override bool OnDragEnter(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            return true;
        }

        /// <summary>
        /// Update the tree model based on a drag move.
        /// </summary>
        /// <param name="args">The drag drop args.</param>
        /// <param name="view">The associated view.</param>
        /// <param name="nodeAtMouse">The model tree node at the mouse position.</param>
        public override void OnDragMove(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            if (!GUIFilters.IsMELMEDEXSetupSelected(view))
                return;

            // The effect starts as None so a drag over any node that fails the checks below shows
            // no drop.
            args.Effect = DragDropEffects.None;

            DataReference dragRef;
            DataReference dropRef;
            if (IsValidDragDrop(args, nodeAtMouse, out dragRef, out dropRef))
            {
                args.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Update the node state in the tree.
        /// </summary>
        /// <param name="info">The tree node.</param>
        public override void UpdateState(TreeNodeInfo info)
        {
        }

        /// <summary>
        /// Sets the cell value.
        /// </summary>
        /// <param name="node">The node that owns the cell.</param>
        /// <param name="cellindex">The cell index.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>True if the value is set.</returns>
        public override bool SetCellValue(TreeNodeInfo node, int cellindex, string value)
        {
            // Cell 1 toggles an input parameter on the node's "Value" property. Any parameters
            // already tied to that property are detached and deleted first, so at most one remains
            // afterwards.
            if (cellindex == 1)
            {
                var parameterSetInput = GetParametersForEntityPropertyQuery.InvokeAndWait(CurrentContext.AsCommandContext,
                    (DataReference) node.Tag, "Value");
                foreach (DataReference param in parameterSetInput)
                {
                    DisassociateParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext, 
                        param, (DataReference)node.Tag, "Value");
                    DeleteParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext, param);
                }

                // Boolean.Parse throws on text other than "True" or "False", in any case; the old
                // parameters are already gone by then.
                if (Boolean.Parse(value))
                    CreateInputParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                        ((DataReference)node.Tag).Name, (DataReference)node.Tag, "Value");

                return true;
            }

            // Cell 2 does the same for an output parameter, so switching between input and output
            // replaces the one with the other.
            if (cellindex == 2)
            {
                var parameterSetOutput = GetParametersForEntityPropertyQuery.InvokeAndWait(CurrentContext.AsCommandContext,
                    (DataReference)node.Tag, "Value");
                foreach (DataReference param in parameterSetOutput)
                {
                    DisassociateParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                        param, (DataReference)node.Tag, "Value");
                    DeleteParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext, param);
                }

                if (Boolean.Parse(value))
                    CreateOutputParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                        ((DataReference)node.Tag).Name, (DataReference)node.Tag, "Value");

                return true;
            }

            // Any other cell index is left unchanged and reported as not set.
            return false;
        }

        /// <summary>
        /// Start listening to framework events.
        /// </summary>
        internal void StartEventListening()
        {
            // The subscription check keeps a second call from subscribing this model twice to the
            // event manager.
            if (!UIManager.Instance.EventManager.IsObserverSubscribed(this))
            {
                UIManager.Instance.EventManager.Subscribe(this);
            }

            // These handlers are added with no check, so each extra call to this method adds
            // another copy and each event then triggers more than one update. Calls should be
            // paired with StopEventListening.
            FrameworkEvents.Instance.EntitiesCreated += InstanceOnEntitiesCreated;
            FrameworkEvents.Instance.EntityModified += InstanceEntityModified;
            FrameworkEvents.Instance.EntitiesDeleted += InstanceEntitiesDeleted;
        }

        /// <summary>
        /// Stop listening to Framework events.
        /// </summary>
        internal void StopEventListening()
        {
            if (UIManager.Instance.EventManager.IsObserverSubscribed(this))
            {
                UIManager.Instance.EventManager.Unsubscribe(this);
            }

            FrameworkEvents.Instance.EntitiesCreated -= InstanceOnEntitiesCreated;
            FrameworkEvents.Instance.EntityModified -= InstanceEntityModified;
            FrameworkEvents.Instance.EntitiesDeleted -= InstanceEntitiesDeleted;
        }

        /// <summary>
        /// Notifies observers of updates.
        /// </summary>
        internal void TriggerUpdate()
        {
            NotifyObservers(ViewModelEvent.UPDATE);
        }

        /// <summary>
        /// Saves this model state for a page state change
        /// </summary>
        /// <param name="view">The corresponding view</param>
        /// <param name="dict">The state of this object</param>
        protected override void SaveForContext(View view, IDictionary<string, object> dict)
        {
            base.SaveForContext(view, dict);
        }

        /// <summary>
        /// Restores the state of this object for a change back to this page.
        /// </summary>
        /// <param name="view">The corresponding view</param>
        /// <param name="dict">The state of this object</param>
        protected override void RestoreContext(View view, IDictionary<string, object> dict)
        {
            base.RestoreContext(view, dict);
        }

        /// <summary>
        /// Indicates whether the specified element can be dragged and dropped
        /// </summary>
        /// <param name="args">Drag-Drop info.</param>
        /// <param name="nodeAtMouse">The tree node at the mouse position.</param>
        /// <param name="dragRef">Drag element reference.</param>
        /// <param name="dropRef">Drop element reference.</param>
        private static bool IsValidDragDrop(DragEventArgs args, TreeNodeInfo nodeAtMouse,
            out DataReference dragRef, out DataReference dropRef)
        {
            dragRef = null;
            dropRef = null;
            bool isValidDragDrop = false;
            // Without a node under the mouse there is no drop target, and both out values stay
            // null.
            if (nodeAtMouse == null)
                return false;

            // Only drags that carry a DataReference are considered.
            dragRef = (DataReference)args.Data.GetData(typeof(DataReference));
            if (dragRef != null)
            {
                dropRef = nodeAtMouse.Tag as DataReference;

                // The lock is taken on the dragged item's container; the drop target is checked
                // under that same lock.
                using (CurrentContext.AsQueryContext.ContainerReadLock(dragRef.Container))
                {
                    // A drop is valid only when both items are input files and they are not the
                    // same item, so reference files and the launch row cannot be reordered.
                    isValidDragDrop = (dragRef != dropRef
                                        && CurrentContext.AsQueryContext.Project.Implements<Melmedex.MELMEDEX.DataModel.IMelmedexInputFile>(dragRef)
                                        && CurrentContext.AsQueryContext.Project.Implements<Melmedex.MELMEDEX.DataModel.IMelmedexInputFile>(dropRef));
                }
            }

            return isValidDragDrop;
        }

        /// <summary>
        /// Evaluate if entities created should trigger model update.
        /// </summary>
        /// <param name="drefSet">Created entities.</param>
        private static bool NeedToRefreshForEntitiesCreated(IEnumerable<DataReference> drefSet)
        {
            // The first matching entity is enough to refresh, so the rest of the set is not
            // checked.
            foreach (DataReference dref in drefSet)
            {
                // Track creation of MapdlSetup object.
                if (dref.Type == "MapdlSetup")
                    return true;

                // Track creation of reference file objects
                var drefReferenceFile = CurrentContext.AsQueryContext.Project.TryBind<IMelmedexReferenceFile>(dref);
                if (drefReferenceFile != null)
                    return true;

                // Track creation of input file objects
                var drefInputFile = CurrentContext.AsQueryContext.Project.TryBind<IMelmedexInputFile>(dref);
                if (drefInputFile != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Evaluate if deleted entities should trigger model update.
        /// </summary>
        /// <param name="drefSet">Deleted entities.</param>
        private static bool NeedToRefreshForEntitiesDeleted(IEnumerable<DataReference> drefSet)
        {
            foreach (DataReference dref in drefSet)
            {
                // Track deletion of MapdlSetup object.
                if (dref.Type == "MapdlSetup")
                    return true;

                // Track deletion of data transfers and reference files
                if (dref.Type == "ANSYSCDBTransferData"
                    || dref.Type == "MELMEDEXDatabaseTransferData"
                    || dref.Type == "MELMEDEXResultsTransferData"
                    || dref.Type == "MELMEDEXSolverTransferData"
                    || dref.Type == "ReferenceDataTransferData"
                    || dref.Type == "MapdlReferenceFile"
                    || dref.Type == "SimulationSolutionTransferData")
                    return true;

                // Track deletion of input transfers and input files
                if (dref.Type == "FESetupTransferData"
                    || dref.Type == "GeometryTransferData"
                    || dref.Type == "InputDataTransferData"
                    || dref.Type == "MapdlInputFile"
                    || dref.Type == "SimulationGeneratedMeshTransferData"
                    || dref.Type == "SimulationSetupTransferData"
                    || dref.Type == "SolidSectionTransferData")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Track creation of entities.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="frameworkEventArgs">Event arguments.</param>
        private void InstanceOnEntitiesCreated(object sender, FrameworkEventArgs frameworkEventArgs)
        {
            var drefSet = frameworkEventArgs.EventInformation.GetData("Entities") as DataReferenceSet;

            // If empty then return
            if (drefSet == null || !drefSet.Any())
            {
                return;
            }

            // If not a MELMEDEX setup container, then return.
            foreach (DataReference dref in drefSet)
            {
                if (dref.Container.Type != "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup")
                    return;
            }

            // Determine if any of the entities affect this model
            bool bRefresh = NeedToRefreshForEntitiesCreated(drefSet);

            if (bRefresh)
                NotifyObservers(ViewModelEvent.UPDATE);
        }

        /// <summary>
        /// Track modification of entities.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="frameworkEventArgs">Event arguments.</param>
        private void InstanceEntityModified(object sender, FrameworkEventArgs frameworkEventArgs)
        {
            // A modify event carries a single entity under "Entity", not a set.
            var dref = frameworkEventArgs.EventInformation.GetData("Entity") as DataReference;

            // If no entity, return
            if (dref == null)
                return;

            // If not a MELMEDEX setup container, then return.
            if (dref.Container.Type != "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup")
                return;

            // If not an MELMEDEX object
            if (dref.Type != "MapdlSetup")
                return;

            // If modified property doesn't affect us
            bool bRefresh = false;
            // The cast throws if "Properties" holds another collection type; a null value just
            // means no refresh.
            var properties = (System.Collections.ObjectModel.ReadOnlyCollection<string>)frameworkEventArgs.EventInformation.GetData("Properties");
            // Only a change to the InputFiles list, such as a reorder, needs a new row order;
            // other property changes on the setup are ignored.
            if (properties != null && properties.Contains("InputFiles"))
                bRefresh = true;
            if (!bRefresh)
                return;

            TriggerUpdate();
        }

        /// <summary>
        /// Track deletion of entities.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="frameworkEventArgs">Event arguments.</param>
        private void InstanceEntitiesDeleted(object sender, FrameworkEventArgs frameworkEventArgs)
        {
            var drefSet = frameworkEventArgs.EventInformation.GetData("Entities") as DataReferenceSet;

            // If empty then return
            if (drefSet == null || !drefSet.Any())
            {
                return;
            }

            // If not a MELMEDEX setup container, then return.
            foreach (DataReference dref in drefSet)
            {
                if (dref.Container.Type != "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup")
                    return;
            }

            // If no entity that impact the file
            bool bRefresh = NeedToRefreshForEntitiesDeleted(drefSet);

            if (bRefresh)
                NotifyObservers(ViewModelEvent.UPDATE);
        }
    }
}
