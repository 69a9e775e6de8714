/*
 * Keeps a component's parts in a typed list for the indexer and in Items, which writeItems prints
 * as IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LSDynaSolverExtension.FEM
{
    public abstract class PartComponent : Component
    {
        readonly List<DatabaseEntity> _items = new List<DatabaseEntity>(); 
        public override List<DatabaseEntity> Items 
        {
            get { return _items; }
        }
        public FEMPart this[int index]
        {
            get 
            {
                // An index outside 0 to Count-1 yields null.
                return (index >= 0 && index < FemParts.Count) ? FemParts[index] : null;
            }
        }
        /// <summary>
        /// Appends to both lists so index i in one matches item i in the other.
        /// </summary>
        public void AddFEMPart(FEMPart FEMPart_)
        {
            FemParts.Add(FEMPart_);
            _items.Add(FEMPart_);
        }
        protected List<FEMPart> FemParts = new List<FEMPart>();
    }
}
