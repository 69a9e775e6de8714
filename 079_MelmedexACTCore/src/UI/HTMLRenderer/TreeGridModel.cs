/*
 * Holds a tree of rows with a set number of columns and hands out row IDs. Each row takes its ID
 * from UniqueId when it is constructed, and ItemById walks the tree from Root to find a row by
 * that ID.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class TreeGridModel : ITreeGridModel
    {
        public TreeGridModel(int columnCount)
        {
            _lastAllocatedId = 0;
            Root             = new TreeGridRow(null, this);

            this._columnCount = columnCount;
            // Fills the list with columnCount null entries so Headers[i] can be assigned by index;
            // the list is not resized if ColumnCount changes later.
            _headers = new List<ITreeGridHeader>(new TreeGridHeader[_columnCount]);
        }

        #region ITreeView Members
        private int _lastAllocatedId;
        private ITreeGridRow _root;
        private List<ITreeGridHeader> _headers;

        private int _columnCount;

        public ITreeGridRow Root
        {
            get
            {
                return _root;
            }

            private set
            {
                _root = value;
            }
        }

        public int ColumnCount
        {
            get
            {
                return _columnCount;
            }
            set
            {
                _columnCount = value;
            }
        }

        public IList<ITreeGridHeader> Headers
        {
            get
            {
                return _headers;
            }
        }

        internal int UniqueId()
        {
            // Pre-increment, so the first ID is 1, taken by Root, and each later row gets the next
            // integer.
            return ++_lastAllocatedId;
        }

        public ITreeGridRow ItemById(int id)
        {
            return SearchItem(id, Root);
        }

        #endregion

        /// <summary>
        /// Depth-first search that checks a row before its children, in list order. Returns the
        /// first match, or null when no row in this subtree has the ID.
        /// </summary>
        private ITreeGridRow SearchItem(int id, ITreeGridRow current)
        {
            if(current.ID == id)
            {
                return current;
            }

            foreach(ITreeGridRow child in current.Children)
            {
                ITreeGridRow item = SearchItem(id, child);
                if(item != null)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
