/*
 * Fills a two-column Name/Value tree grid with a Python frame's local variables, for the debugger.
 * SetLocals replaces the rows under the model root with one row per local. AddLocalToTree recurses
 * into containers so that their items become child rows. Dictionaries are expanded by key, and
 * other enumerables by position. Initialize must run first, because Clear and SetLocals both use
 * the model and grid it creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IronPython.Runtime;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI.UIPanels.Debugger
{
    [UIComponent(null, false)]
    internal class LocalPanel : PanelComponentRenderer
    {
        /// <summary>
        /// Grid found by name in the "OnlyTreeGridLayout" layout; _model is the model bound to it.
        /// </summary>
        private TreeGridComponentRenderer _treeGridComponent;
        private TreeGridModel _model;

        public LocalPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
            XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // Chooses the layout that supplies the "TreeGrid" component, which Initialize looks
            // up.
            SetLayout("OnlyTreeGridLayout");
        }

        public override void Initialize()
        {
            base.Initialize();
            _treeGridComponent = GetComponent<TreeGridComponentRenderer>("TreeGrid");
            // Two columns: index 0 holds the variable name and index 1 holds its text value.
            _model = new TreeGridModel(2);
            TreeGridHeader header = new TreeGridHeader() { Text = "Name" };
            _model.Headers[0] = header;
            TreeGridHeader header2 = new TreeGridHeader() { Text = "Value" };
            _model.Headers[1] = header2;
            _treeGridComponent.SetModel(_model);
        }

        public void Clear()
        {
            // Removing the root's children empties the grid, and Refresh redraws it.
            TreeGridRow currentRow = (TreeGridRow)_model.Root;
            currentRow.Children.Clear();
            _treeGridComponent.Refresh();
        }

        public void SetLocals(PythonDictionary locals)
        {
            TreeGridRow currentRow = (TreeGridRow)_model.Root;
            // Old rows are dropped first, so each call shows only the locals it is given.
            currentRow.Children.Clear();
            // Each entry is read as a key/value pair, and each one becomes a top-level row.
            foreach (KeyValuePair<object, object> local in locals)
            {
                AddLocalToTree(currentRow, local.Key, local.Value);
            }
            _treeGridComponent.Refresh();
        }

        private void AddLocalToTree(TreeGridRow parent, object itemKey, object itemValue)
        {
            // The new row is the parent for any child rows built from this value.
            TreeGridRow newParent = parent.AddChild();
            newParent.Columns[0] = itemKey.ToString();
            if (itemValue != null)
            {
                // Containers still show their own ToString text on the parent row, above their
                // expanded items.
                newParent.Columns[1] = itemValue.ToString();
                // IDictionary is tested before IEnumerable because dictionaries are also
                // enumerable and should be expanded by key, not by position.
                if (itemValue is IDictionary)
                {
                    var dict = (IDictionary)itemValue;
                    foreach (var k in dict.Keys)
                    {
                        AddLocalToTree(newParent, k, dict[k]);
                    }
                }
                else if (itemValue is SetCollection)
                {
                    var dict = (IEnumerable)itemValue;
                    int i = 0;
                    foreach (var k in dict)
                    {
                        // Set items have no keys, so they are named by position: a set of two
                        // items gives rows "[0]" and "[1]".
                        AddLocalToTree(newParent, "[" + i + "]", k);
                        i++;
                    }
                }
                else if (itemValue is IEnumerable)
                {
                    var dict = (IEnumerable)itemValue;
                    // Strings are enumerable but are matched by type name and kept whole, so "abc"
                    // does not expand into three character rows.
                    if (itemValue.GetType().Name != "String")
                    {
                        int i = 0;
                        foreach (var k in dict)
                        {
                            AddLocalToTree(newParent, "[" + i + "]", k);
                            i++;
                        }
                    }
                }
            }
            else
            {
                // A null value shows as "undefined" and gets no children.
                newParent.Columns[1] = "undefined";
            }
        }
    }
}
