/*
 * Keeps a component's nodes twice, typed for the indexer and base-typed in Items for writeItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LSDynaSolverExtension.FEM
{
    public abstract class NodeComponent : Component
    {
        readonly List<DatabaseEntity> _items = new List<DatabaseEntity>(); 
        public override List<DatabaseEntity> Items 
        {
            get { return _items; }
        }
        public FemNode this[int index]
        {
            get 
            {
                // Returns null for an out-of-range index rather than throwing.
                return (index >= 0 && index < Nodes.Count) ? Nodes[index] : null;
            }
        }
        /// <summary>
        /// Adding here is what keeps both lists the same length and order.
        /// </summary>
        public void AddNode(FemNode node)
        {
            Nodes.Add(node);
            _items.Add(node);
        }
        protected List<FemNode> Nodes = new List<FemNode>();
    }
}
