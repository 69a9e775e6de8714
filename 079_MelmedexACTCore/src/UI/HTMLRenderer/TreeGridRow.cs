/*
 * A row in a tree grid model. Constructing a row takes a fresh ID from the model, attaches the row
 * to its parent's Children list and builds its column cells for the model's current column count.
 * Rows are therefore created through the constructor or the parameterless AddChild. A row with a
 * null parent is a root.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    internal class TreeGridRow : ITreeGridRow
    {
        readonly int _id;
        private ITreeGridRow _parent;
        private List<ITreeGridRow> _children;
        private TreeGridColumns _columns;
        private TreeGridModel _model;
        private object _data;
        private bool _isLocked;

        public TreeGridRow(TreeGridRow parent, TreeGridModel model)
        {
            _model = model;
            _id = model.UniqueId();
            _children = new List<ITreeGridRow>();
            Parent = parent;
            _columns = new TreeGridColumns(model.ColumnCount, this);
            _data = null;
        }

        public int ID
        {
            get
            {
                return _id;
            }
        }

        public TreeGridModel Model
        {
            get
            {
                return _model;
            }
        }

        #region ITreeViewRow Members

        public ITreeGridRow Parent
        {
            get
            {
                return _parent;
            }

            // A null value is ignored and the old parent stays. Otherwise the row is removed from
            // any previous parent's list before it joins the new one, so it never sits under two
            // parents.
            private set
            {
                if(value == null)
                {
                    return;
                }

                if(_parent != null)
                {
                    _parent.Children.Remove(this);
                }

                _parent = value;
                _parent.Children.Add(this);
            }
        }

        public object Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        /// <summary>
        /// The position among the parent's children, or -1 if the row is not in that list. This is
        /// valid only for rows that have a parent.
        /// </summary>
        public int Row
        {
            get
            {
                return _parent.Children.IndexOf(this);
            }
        }

        public IList<ITreeGridRow> Children
        {
            get
            {
                return _children;
            }
        }

        public ITreeGridColumns Columns
        {
            get
            {
                return _columns;
            }
        }

        public bool IsLocked
        {
            get
            {
                return _isLocked;
            }
            set
            {
                _isLocked = value;
            }
        }

        /// <summary>
        /// Only appends to this row's list. The child's Parent and ID are left as they are.
        /// </summary>
        public void AddChild(ITreeGridRow child)
        {
            _children.Add(child);
        }

        /// <summary>
        /// The constructor does the attaching, so the new child is already in Children when it is
        /// returned.
        /// </summary>
        public TreeGridRow AddChild()
        {
            TreeGridRow child = new TreeGridRow(this, _model);
            return child;
        }

        /// <summary>
        /// Like the single-row overload, this only extends the list and does not change the added
        /// rows' Parent.
        /// </summary>
        public void AddChildren(IList<ITreeGridRow> children)
        {
            _children.AddRange(children);
        }

        #endregion
    }
}
