/*
 * Registers a tree model for InputFileData and MELMEDEXSetupData entities with a single Order
 * column that yields no nodes. GetRoots checks the container type but returns the same empty list
 * on both paths, GetChildren returns null, and each drag handler throws.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence;
using Melmedex.UI.Views;
using Melmedex.UI.Attributes;
using Melmedex.ProjectSchematic;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI.Standard;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.DesignModeler.Core;
using Melmedex.DesignModeler.Utilities.CAD;
using Melmedex.Core.Locale;
using Melmedex.DesignModeler.Core.Queries;
using Melmedex.Core.FileManagement;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;

namespace Melmedex.DesignModeler.GUI
{
    [TreeModelEntity("InputFileData", true)]
    [TreeModelEntity("MELMEDEXSetupData",true)]
    [TreeModel(MappingName="Default")]
    class OutlineTreeModel : TreeModel
    {
        public override IEnumerable<TreeNodeInfo> GetChildren(TreeNodeInfo parent)
        {
            // Returns null for every parent, not an empty sequence.
            return null;
        }

        public override IEnumerable<TreeNodeInfo> GetRoots(Object treeContext)
        {
            // The as cast leaves container null when treeContext is not a DataContainerReference,
            // and that null is still passed to GetContainerType.
            DataContainerReference container = treeContext as DataContainerReference;

             List<TreeNodeInfo> rootItems = new List<TreeNodeInfo>();

            // Containers whose type string differs from the Geometry addin type return early;
            // matching containers reach the same empty return below.
            if (CurrentContext.AsCommandContext.Project.GetContainerType(container) != "Melmedex.DesignModeler.Core.Addin:Geometry")
            {
                return rootItems;
            }
        
            return rootItems;
        }

        public override void OnDragDrop(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            // Each of the three drag handlers throws a plain Exception whenever it is called.
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool OnDragEnter(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void OnDragMove(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        public override void UpdateState(TreeNodeInfo info)
        {

        }

        public override List<string> ColumnLabels
        {
            get
            {
                // A new one-element list is built on every get.
                return new List<string>{"Order"};
            }
        }

        public override bool SetCellValue(TreeNodeInfo node, int cellindex, string value)
        {
            // Returning false rejects every cell edit.
            return false;
        }
    }
}
