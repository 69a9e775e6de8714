/*
 * Builds a two-column tree for an Excel analysis container: one setup root, the container's files
 * beneath it, and each file's ranges beneath those, with Input and Output checkbox cells on the
 * range nodes. GetRoots accepts only a container of the analysis type, records it in Container and
 * yields a node for the first setup reference. GetChildren then expands a node according to the
 * entity type of its tag. Checkbox edits go to SetCellValue, which unpublishes and republishes the
 * range through command invokers. File status icons are set by UpdateFileState, which expects its
 * caller to already hold the container's read lock.
 */
using Melmedex.Core.Commands;
using System;
using Melmedex.MSExcel.DataModel;
using Melmedex.UI.Toolkit;
using System.Collections.Generic;
using Melmedex.Utilities;
using System.IO;
using Melmedex.UI.Views;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core;
using Melmedex.MSExcel.Commands;
using Melmedex.MSExcel.Core;


namespace Melmedex.MSExcel.GUI
{
    [TreeModelEntityAttribute("MSExcelSetup", true)]
    [TreeModelEntityAttribute("MSExcelFile", false)]
    [TreeModelEntityAttribute("MSExcelRange", false)]
    public class ExcelTreeModel : TreeModel
    {
        #region private fields

        /// <summary>
        /// Set by GetRoots to the analysis container it was given; SchematicSelectionObserver also
        /// reads and reassigns it to track which container has a property translator registered.
        /// </summary>
        internal DataContainerReference Container;
        private static readonly ImageLibrary _imageLibrary = new ImageLibrary();
        /// <summary>
        /// Shared by every instance and returned by ColumnLabels. Index 0 is the Input column and
        /// index 1 the Output column, matching the two cells GetChildren adds to each range node
        /// and the cell indexes SetCellValue handles.
        /// </summary>
        private static readonly List<string> _columnLabels;

        #endregion

        /// <summary>
        /// Runs once per type, so all instances share one image library. It holds images from the
        /// add-in's own folder and the shared Images folder under the install root, and keys such
        /// as "excelkey" and "outputparameter" are later looked up in it.
        /// </summary>
        static ExcelTreeModel()
        {
            String imageDirectory = Path.Combine(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath,
                Path.Combine(@"Addins", Path.Combine("MSExcel", "Images")));
            _imageLibrary.AddImagesFromDirectory(imageDirectory);

            imageDirectory = Path.Combine(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath, Path.Combine("Addins", "Images"));
            _imageLibrary.AddImagesFromDirectory(imageDirectory);

            // The labels are localized once at type initialization and are not rebuilt afterwards.
            _columnLabels = new List<string>(new[] { Melmedex.Core.Locale.Message.Format("Input"), Melmedex.Core.Locale.Message.Format("Output") });
        }

        #region Public Methods

        /// <summary>
        /// This is an iterator, so neither the type check nor the assignment to Container runs
        /// until the caller starts enumerating.
        /// </summary>
        public override IEnumerable<TreeNodeInfo> GetRoots(object treeContext)
        {
            DataContainerReference container = treeContext as DataContainerReference;
            if (container == null)
                yield break;
            // Containers of any other type yield no roots and leave Container unchanged.
            if (CurrentContext.AsCommandContext.Project.GetContainerType(container) != "Melmedex.MSExcel.Core.Addin:Analysis")
                yield break;

            Container = container;
            DataReference setupRef;
            string setupName;
            using (CurrentContext.AsQueryContext.ContainerReadLock(container))
            {
                // Indexing [0] requires at least one setup reference; an empty result throws
                // during enumeration. Both reads happen under the read lock, and the node is built
                // after the lock is released.
                setupRef = CurrentContext.AsQueryContext.Project.GetDataReferencesByType(container, "MSExcelSetup")[0];
                setupName = (string)CurrentContext.AsQueryContext.Project.GetProperty(setupRef, "DisplayText");
            }
            // The tag is the setup reference, so GetChildren can branch on its Type when this root
            // is expanded.
            TreeNodeInfo alphaWB = new TreeNodeInfo(setupRef, null) { ReadOnly = true };
            alphaWB.BackColor = Theme.DataCellEditableBackColor;
            alphaWB.DisplayText = setupName;
            alphaWB.Image = _imageLibrary["excelkey"];
            yield return alphaWB;
        }

        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            var nodeTag = parent.Tag as DataReference;
            if (nodeTag == null)
                yield break;

            if (nodeTag.Type == "MSExcelSetup")
            {
                // Because the loop yields inside the using block, the read lock stays held while
                // the caller handles each file node, until enumeration ends or is disposed.
                // UpdateFileState relies on that lock.
                using (CurrentContext.AsQueryContext.ContainerReadLock(nodeTag.Container))
                    foreach (var fileRef in CurrentContext.AsQueryContext.Project.GetDataReferencesByType(nodeTag.Container, "MSExcelFile"))
                    {
                        var fileNode = new TreeNodeInfo(fileRef, null) { ReadOnly = true };
                        fileNode.BackColor = Theme.DataCellEditableBackColor;
                        fileNode.DisplayText = (string)CurrentContext.AsQueryContext.Project.GetProperty(fileRef, "FileName");
                        UpdateFileState(fileNode);

                        yield return fileNode;
                    }
            }

            else if (nodeTag.Type == "MSExcelFile")
            {
                using (CurrentContext.AsQueryContext.ContainerReadLock(nodeTag.Container))
                {
                    // Copied into a List so that it can be sorted in place; the query returns
                    // every range in the container, not only the ranges of this file.
                    List<DataReference> children = new List<DataReference>(CurrentContext.AsQueryContext.Project.GetDataReferencesByType(nodeTag.Container, "MSExcelRange"));

                    // Sort to the ordering of the node in excel file sheet and store in new list.
                    children.Sort(Core.Addin.CompareDataReferencesByTheirNames);

                    // Iterate through the list and find ranges contained by Excel File and 
                    // Create tree node accordingly, set property and return it as TreeNodeInfo.
                    foreach (var rangeRef in children)
                    {
                        // Ranges whose ExcelFile property is not this node's file are skipped,
                        // which narrows the container-wide list to this file's ranges.
                        var fileRef = (DataReference)CurrentContext.AsQueryContext.Project.GetProperty(rangeRef, "ExcelFile");
                        if (fileRef != nodeTag)
                            continue;
                        // The initial values are overwritten at once: isOut holds IsPublished and
                        // isOpt holds IsOutput.
                        bool isOut = true; isOut = (bool)CurrentContext.AsQueryContext.Project.GetProperty(rangeRef, "IsPublished");
                        bool isOpt = false; isOpt = (bool)CurrentContext.AsQueryContext.Project.GetProperty(rangeRef, "IsOutput");
                        var rangeNode = new TreeNodeInfo(rangeRef, null) { ReadOnly = true };
                        rangeNode.BackColor = Theme.DataCellEditableBackColor;
                        rangeNode.DisplayText = (string)CurrentContext.AsQueryContext.Project.GetProperty(rangeRef, "DisplayText");
                        rangeNode.Cells = new List<TableCellInfo>(2);
                        // Example: a range that is published with IsOutput true gets cells (false,
                        // true) and the output image. An unpublished range gets (false, false) and
                        // no image.
                        rangeNode.Cells.Add(new TableCellInfo(isOut && !isOpt, false));
                        rangeNode.Cells.Add(new TableCellInfo(isOut && isOpt, false));

                        if (isOut)
                            rangeNode.Image = isOpt ? _imageLibrary["outputparameter"] : _imageLibrary["inputparameter"];

                        yield return rangeNode;

                    }
                }
            }
        }

        #endregion

        public override List<string> ColumnLabels
        {
            get
            {
                return _columnLabels;
            }
        }

        /// <summary>
        /// Cells 0 and 1 are the Input and Output checkboxes. The published state and owning file
        /// are read under the read lock, and the lock is released before any command runs.
        /// </summary>
        public override bool SetCellValue(TreeNodeInfo node, int cellindex, string value)
        {
            if (cellindex == 0 || cellindex == 1)
            {
                var rangeRef = (DataReference)node.Tag;
                bool toRemove;
                DataReference excelFileRef;
                using (CurrentContext.AsQueryContext.ContainerReadLock(rangeRef.Container))
                {
                    toRemove = (bool)CurrentContext.AsQueryContext.Project.GetProperty(rangeRef, "IsPublished");
                    excelFileRef = (DataReference)CurrentContext.AsQueryContext.Project.GetProperty(rangeRef, "ExcelFile");
                }
                // A published range is always unpublished first, so switching it from Input to
                // Output is done as an unpublish followed by a publish.
                if (toRemove)
                {
                    UnpublishParameterInvoker.InvokeAndWait(CurrentContext.AsCommandContext, excelFileRef, rangeRef);
                }
                // Boolean.Parse accepts only "True" or "False", in any letter case. Example:
                // checking Output (cell 1, "True") on an input range unpublishes it and then
                // publishes it with the output flag true. Unchecking either box only unpublishes.
                if (Boolean.Parse(value))
                {
                    PublishParameterInvoker.InvokeAndWait(CurrentContext.AsCommandContext, excelFileRef, rangeRef, cellindex == 1);
                }
                return true;
            }

            return base.SetCellValue(node, cellindex, value); // only hanlde checkbox values. default handle all other cases
        }

        /// <summary>
        /// File nodes are refreshed under the container read lock because UpdateFileState takes no
        /// lock of its own. Every other node type goes to the base class.
        /// </summary>
        public override void UpdateState(TreeNodeInfo info)
        {
            var dataRef = (DataReference)info.Tag;
            if (dataRef.Type == "MSExcelFile")
            {
                using (CurrentContext.AsQueryContext.ContainerReadLock(dataRef.Container))
                {
                    UpdateFileState(info);
                }
            }
            else
                base.UpdateState(info);
        }

        /// <summary>
        /// Any state other than the three listed leaves Image and ToolTipText unchanged.
        /// ToolTipText is assigned only in the error case.
        /// </summary>
        private void UpdateFileState(TreeNodeInfo info)
        {
            var dataRef = (DataReference)info.Tag;
            var state = (MSExcelFileDataObject.Status)CurrentContext.AsQueryContext.Project.GetProperty(dataRef, "State");
            switch (state)
            {
                case MSExcelFileDataObject.Status.ErrorsWhenCalculating:
                    info.Image = _imageLibrary["excelfile_updateFailed-UpdateRequired"];
                    info.ToolTipText = (string)CurrentContext.AsQueryContext.Project.GetProperty(dataRef, "ErrorMessage");
                    break;
                case MSExcelFileDataObject.Status.OutOfDate:
                    info.Image = _imageLibrary["excelfile_refreshRequired"];
                    break;
                case MSExcelFileDataObject.Status.UpToDate:
                    info.Image = _imageLibrary["excelfile_upToDate"];
                    break;
            }
        }

    }
}
