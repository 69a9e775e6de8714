// Stand-in of the host program's start (see README): the journal's drag line, as the host's views run a drag and drop.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;

namespace Melmedex.Host
{
    public partial class JournalRunner
    {
        /// <summary>
        /// A drag with the mouse: select= before view= selects in the schematic, view= names the view dragged from and the
        /// select= after it what is dragged (as in a gui line); to= names the view dropped on (else the same) and onto= its
        /// node or row (the text it shows, or a kept value). That view hands its model what is dragged (a toolbox entry as
        /// its palette item and its tag, else the selected objects) with the node (a tree) or the row and column (a table)
        /// under the mouse: OnDragEnter, OnDragMove, then OnDragDrop where the model took the drag and set a drop effect.
        /// </summary>
        private LineResult RunDrag(List<string> tokens)
        {
            View view = UIManager.Instance.View, target = null;
            view.Selected.Clear();
            object onto = null;
            foreach (KeyValuePair<string, string> pair in tokens.Skip(1).Select(SplitArgument))
            {
                if (pair.Key == "view" || pair.Key == "to")
                {
                    View named = Workspace.Default.GetView(Unquote(pair.Value), true);
                    if (named == null) throw new ArgumentException("The workspace has no view '" + pair.Value + "'.");
                    if (pair.Key == "to") target = named;
                    else (view = named).Selected.Clear();
                }
                else if (pair.Key == "select") Select(view, Convert(pair.Value, typeof(object)));
                else if (pair.Key == "onto") onto = Convert(pair.Value, typeof(object));
                else throw new ArgumentException("A drag line takes select=, view=, to= and onto=, not '" + pair.Key + "'.");
            }
            target = target ?? view;
            DragEventArgs args = new DragEventArgs(new DragData(view.Selected.SelectMany(s => s is IToolboxEntry
                ? new[] { new PaletteItem(((IToolboxEntry)s).Text, ((IToolboxEntry)s).Tag), ((IToolboxEntry)s).Tag } : new[] { s }).ToArray()));
            TableModel table = target is TableView ? ((TableView)target).TableModel : null;
            TreeTableAdapter adapter = table as TreeTableAdapter;
            Func<bool> enter;
            Action move, drop;
            if (adapter != null && adapter.TreeModel != null)
            {
                TreeModel tree = adapter.TreeModel;
                List<TreeNodeInfo> nodes = tree.GetRoots(adapter.TreeContext).ToList();
                for (int i = 0; i < nodes.Count; i++) nodes.AddRange(tree.GetChildren(nodes[i]) ?? new TreeNodeInfo[0]);
                TreeNodeInfo node = nodes.FirstOrDefault(n => onto is string ? n.DisplayText == (string)onto : Equals(n.Tag, onto));
                if (node == null) throw new ArgumentException("The view '" + target.Name + "' has no node " + Format(onto) + " (nodes: " + string.Join(", ", nodes.Select(n => n.DisplayText)) + ").");
                enter = () => tree.OnDragEnter(args, target, node);
                move = () => tree.OnDragMove(args, target, node);
                drop = () => tree.OnDragDrop(args, target, node);
            }
            else if (table != null)
            {
                var cell = table.GetRows().SelectMany(r => table.GetColumns().Select(c => new { Row = r, Column = c, Info = table.GetCellData(r, c) }))
                    .FirstOrDefault(c => c.Info != null && (onto is string ? c.Info.Value as string == (string)onto : Equals(c.Info.Tag, onto)));
                if (cell == null) throw new ArgumentException("The view '" + target.Name + "' has no cell " + Format(onto) + ".");
                enter = () => table.OnDragEnter(args, target, cell.Row, cell.Column);
                move = () => table.OnDragMove(args, target, cell.Row, cell.Column);
                drop = () => table.OnDragDrop(args, target, cell.Row, cell.Column);
            }
            else throw new ArgumentException("The view '" + target.Name + "' shows no tree or table to drop on.");
            if (!enter()) throw new InvalidOperationException("The view's model takes no such drag there.");
            move();
            if (args.Effect == DragDropEffects.None) throw new InvalidOperationException("The view's model refuses the drop there (no drop effect).");
            drop();
            output.WriteLine("  dropped (" + args.Effect + ")");
            return new LineResult();
        }
    }
}
