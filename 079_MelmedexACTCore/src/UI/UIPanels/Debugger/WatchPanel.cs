/*
 * Shows debugger watch expressions in an editable Name/Value tree grid and passes user edits back
 * to the Watches collection. SetWatches subscribes to WatchesChanged, so each change to the
 * collection rebuilds the rows through UpdateWatches. UpdateWatches waits for every evaluation,
 * then adds one editable top-level row per watch, with locked child rows that expand the result.
 * It records each row's ID against its Evaluation. A blank row at the bottom lets the user type a
 * new expression. OnCellChanged uses the ID map to turn a name edit into an add, replace or
 * remove, and a value edit into an assignment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Debugger;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using IronPython.Runtime;

namespace Melmedex.ACT.Core.UI.UIPanels.Debugger
{
    /// <summary>
    /// Holds a watch name and value as strings.
    /// </summary>
    public class WatchChangedEventArgs : EventArgs
    {
        public WatchChangedEventArgs(string name, string value)
        {
            Name = name;
            Value = value;
        }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [UIComponent(null, false)]
    internal class WatchPanel : PanelComponentRenderer
    {
        private TreeGridComponentRenderer _treeGridComponent;
        private TreeGridRow _root;
        private Watches _watches;
        /// <summary>
        /// Links the ID of each top-level grid row to the watch it shows. It is rebuilt on every
        /// update, so IDs from earlier rows are not kept.
        /// </summary>
        private Dictionary<int, Evaluation> _watchByRowID;
        /// <summary>
        /// Counter that UpdateWatches uses to tell whether a newer refresh has started.
        /// </summary>
        private int _updateVersion;

        public WatchPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
            XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            SetLayout("OnlyTreeGridLayout");
        }

        public override void Initialize()
        {
            base.Initialize();
            _watchByRowID = new Dictionary<int, Evaluation>();
            _treeGridComponent = GetComponent<TreeGridComponentRenderer>("TreeGrid");
            _treeGridComponent.IsEditable = true;
            // The property writes to the same grid flag as the line above, so the grid ends up
            // read-only.
            IsEditable = false;
            SetModel();
        }

        private void SetModel()
        {
            TreeGridModel model = new TreeGridModel(2);
            TreeGridHeader header = new TreeGridHeader() { Text = "Name" };
            model.Headers[0] = header;
            TreeGridHeader header2 = new TreeGridHeader() { Text = "Value" };
            model.Headers[1] = header2;
            // The root row is kept so that later clears and rebuilds can work on it directly.
            _root = (TreeGridRow)model.Root;
            _root.Children.Clear();
            // A new model starts with only the blank input row.
            AddEmptyRow();
            _treeGridComponent.SetModel(model);
        }

        public void Clear()
        {
            _root.Children.Clear();
            _watchByRowID.Clear();
            AddEmptyRow();
            _treeGridComponent.Refresh();
        }

        public void SetWatches(Watches watches)
        {
            _watches = watches;
            // From here on, every WatchesChanged event triggers a rebuild.
            _watches.WatchesChanged += OnWatchesChanged;
            UpdateWatches();
        }

        public bool IsEditable
        {
            get
            {
                return _treeGridComponent.IsEditable;
            }
            set
            {
                _treeGridComponent.IsEditable = value;
            }
        }

        /// <summary>
        /// Clears the rows, waits until every watch has finished evaluating, then rebuilds them and
        /// ends with a blank row for new input. Two refreshes can overlap; the older one then stops
        /// after its wait, so only the newer one rebuilds the rows.
        /// </summary>
        public async Task UpdateWatches()
        {
            // Example: a first call takes version 1 and, while it waits, a second call takes 2.
            // When the first resumes, 1 != 2, so it returns and leaves the rows to the second.
            int version = ++_updateVersion;
            _root.Children.Clear();
            _watchByRowID.Clear();
            await WaitWatchesEvaluation();
            if (version != _updateVersion) return;
            foreach (Evaluation watch in _watches)
            {
                string watchName = watch.Expression;
                // The task was already awaited in WaitWatchesEvaluation.
                IExpressionResult result = watch.ResultASync.Result;
                // Stays "undefined" when the evaluation succeeded with a null result.
                string watchValue = "undefined";
                if (result.Error == null)
                {
                    if (result.ReturnValue != null)
                    {
                        watchValue = result.ReturnValue.ToString();
                    }
                }
                else
                {
                    // A failed evaluation shows its error message in the Value column.
                    watchValue = result.Error.Message;
                }
                // Only top-level rows get the cell-change handler, so only watch names and values
                // can be edited. Nested rows are locked and have no handler.
                TreeGridRow current = AddTreeGridChild(_root, watchName,watchValue, true);
                AddNestedChildren(current, watchName, result.ReturnValue);
                // Lets OnCellChanged find the Evaluation behind an edited row.
                _watchByRowID.Add(current.ID, watch);
            }
            AddEmptyRow();
            _treeGridComponent.Refresh();
        }

        private async void OnWatchesChanged(object sender, EventArgs e)
        {
            await UpdateWatches();
        }

        private async Task WaitWatchesEvaluation()
        {
            foreach (Evaluation watch in _watches)
            {
                // Awaited one at a time in collection order, so this finishes once every task has
                // completed.
                await watch.ResultASync;
            }
        }

        private void AddEmptyRow()
        {
            // The blank row has no entry in _watchByRowID, so typing a name here reaches the Add
            // branch of ModifyWatchName.
            TreeGridRow current = _root.AddChild();
            current.Columns[0] = "";
            current.Columns[1] = "";
            current.Columns.CellChanged += OnCellChanged;
        }

        private void ModifyWatchName(string value, int treeItemID)
        {
            Evaluation watch;
            bool containsKey = _watchByRowID.TryGetValue(treeItemID, out watch);
            // Clearing a name removes that row's watch, but only while the root holds more than
            // one row.
            if (string.IsNullOrWhiteSpace(value))
            {
                if (_root.Children.Count > 1)
                {
                    if (containsKey)
                    {
                        _watches.Remove(watch);
                    }
                    else
                    {
                        // A blank name on a row without a watch is ignored.
                    }
                }
            }
            else
            {
                int i= _watches.IndexOf(watch);
                if (containsKey)
                {
                    // An unchanged name does nothing. A changed name replaces the watch at its
                    // index in the collection.
                    if (watch.Expression != value)
                    {
                        _watches.Replace(i, value);
                    }
                }
                else
                {
                    // A row with no mapped watch, such as the blank input row, adds a new
                    // expression.
                    _watches.Add(value);
                }
            }
        }
        
        protected virtual void OnCellChanged(object sender, CellChangedEventArgs e)
        {
            // Column 0 edits the expression; column 1 assigns a new value to a watch that already
            // exists.
            if (e.ColumnIndex==0)ModifyWatchName(e.Value.ToString(), e.ItemId);
            if (e.ColumnIndex==1)
            {
                Evaluation watch;
                bool containsKey = _watchByRowID.TryGetValue(e.ItemId, out watch);
                // Value edits on rows without a mapped watch are ignored.
                if (containsKey) _watches.AssignWatchValue(watch, e.Value.ToString());
            }
        }

        private bool IsLastRowEmpty()
        {
            // True only when the name cell of the last top-level row is null.
            return _root.Children.Last().Columns[0]==null;
        }

        private TreeGridRow AddTreeGridChild(TreeGridRow parent, string parentName, object parentValue, bool signalColumnChange = false)
        {
            TreeGridRow current = parent.AddChild();
            current.Columns[0] = parentName;
            // A null value is shown as "undefined".
            string parentValueString = parentValue == null ? "undefined" : parentValue.ToString();
            current.Columns[1] = parentValueString;
            // Only rows that request it get the edit handler.
            if (signalColumnChange) current.Columns.CellChanged += OnCellChanged;
            return current;
        }

        private void AddNestedChildren(TreeGridRow parent, object parentName, object parentValue)
        {
            // Dictionaries are checked before enumerables because they are enumerable too. Each
            // key becomes a locked child row, and the value is expanded recursively.
            if (parentValue is IDictionary)
            {
                IDictionary parentValueDict = (IDictionary)parentValue;
                foreach (object key in parentValueDict.Keys)
                {
                    string childName = key.ToString();
                    object childValue = parentValueDict[key];
                    TreeGridRow current = AddTreeGridChild(parent, childName, childValue);
                    current.IsLocked = true;
                    AddNestedChildren(current, childName, childValue);
                }
            }
            else if (parentValue is SetCollection || parentValue is IEnumerable)
            {
                // Strings are shown whole, with no per-character children.
                if (parentValue.GetType().Name == "String") return;//strings are IEnumerable, but we don't want them extracted
                IEnumerable parentValueIEnumerable = (IEnumerable)parentValue;
                int position = 0;
                foreach (object value in parentValueIEnumerable)
                {
                    // Items are named by position, so [7, 8] gives children "[0]" = 7 and "[1]" =
                    // 8.
                    string childName = "[" + position + "]";
                    object childValue = value;
                    TreeGridRow current = AddTreeGridChild(parent, childName, childValue);
                    current.IsLocked = true;
                    AddNestedChildren(current, childName, childValue);
                    position++;
                }
            }
            else if (parentValue != null)
            {
                // Any other non-null object lists its public properties one level deep, and these
                // are not expanded further.
                PropertyInfo[] propInfos = parentValue.GetType().GetProperties();
                foreach (PropertyInfo prop in propInfos)
                {
                    try
                    {
                        var newValue = prop.GetValue(parentValue);
                        TreeGridRow current = AddTreeGridChild(parent, prop.Name, newValue);
                        current.IsLocked = true;
                    }
                    catch (Exception ex)
                    {
                        // If a getter throws, the row shows the exception message in place of a
                        // value.
                        TreeGridRow current = AddTreeGridChild(parent, prop.Name, ex.Message);
                        current.IsLocked = true;
                    }
                }
            }
        }
    }
}
