/*
 * Holds a named, numbered selection of integer ids with a selection type, and lets those ids be
 * enumerated directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Core.Utilities
{
    [System.Serializable]
    public class SelectionInfo : IEnumerable, ISelectionInfo
    {
        int _id = 0;

        string _name = "";
        SelectionTypeEnum _selectionType;
        List<int> _ids = new List<int>();

        [Published]
        public SelectionInfo() : this(SelectionTypeEnum.None) { }

        [Published]
        public SelectionInfo(SelectionTypeEnum type)
        {
            _selectionType = type;
        }

        public virtual SelectionTypeEnum SelectionType
        {
            get { return _selectionType; }
            set { _selectionType = value; }
        }

        public virtual IList<int> Ids
        {
            get { return _ids; }
            // Assigning copies the given sequence into a fresh list, so later changes to the
            // caller's collection do not reach this selection.
            set
            {
                var list = new List<int>(from o in value select o);
                _ids = list;
            }
        }

        /// <summary>
        /// Enumerates through the virtual Ids property, so a subclass that overrides Ids controls
        /// what is enumerated. A null Ids yields a null enumerator.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return Ids == null ? null : Ids.GetEnumerator();
        }

        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
