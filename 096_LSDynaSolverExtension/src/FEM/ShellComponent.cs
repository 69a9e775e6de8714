/*
 * Keeps a shell component's elements both in a typed list for indexing and in Items, the list
 * writeItems prints.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LSDynaSolverExtension.FEM
{
    public abstract class ShellComponent : Component
    {
        readonly List<DatabaseEntity> _items = new List<DatabaseEntity>(); 
        public override List<DatabaseEntity> Items 
        {
            get { return _items; }
        }
        public FemElement this[int index]
        {
            get 
            {
                // Indexes outside the list give null, not an exception.
                return (index >= 0 && index < Elements.Count) ? Elements[index] : null;
            }
        }
        /// <summary>
        /// Adds to both lists together so their order matches.
        /// </summary>
        public void AddElement(FemElement element)
        {
            Elements.Add(element);
            _items.Add(element);
        }
        protected List<FemElement> Elements = new List<FemElement>();
    }
}
