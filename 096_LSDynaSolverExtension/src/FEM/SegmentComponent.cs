/*
 * Gives segment components their own Items list; with no add method here, entries reach it only
 * through the list Items returns.
 */
using System.Collections.Generic;

namespace LSDynaSolverExtension.FEM
{
    public abstract class SegmentComponent : Component
    {
        readonly List<DatabaseEntity> _items = new List<DatabaseEntity>(); 
        public override List<DatabaseEntity> Items 
        {
            get { return _items; }
        }
    }
}
