using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.AppBuilder.Components
{
    /// <summary>
    /// Component that manage the links betwween nodes.
    /// </summary>
    internal class CNode : IDEComponent
    {
        #region Properties

        /// <summary>
        /// Get the comparer (allows to know how sort the child entities).
        /// </summary>
        public Comparison<IDEEntity> Comparer { get { return _comparer; } }

        /// <summary>
        /// List of the child entities of an entity.
        /// </summary>
        public List<IDEEntity> Children { get { return _children; } }

        /// <summary>
        /// The parent of an entity.
        /// </summary>
        public IDEEntity Parent { get; private set; }

        private readonly List<IDEEntity> _children;
        private readonly Comparison<IDEEntity> _comparer;

        #endregion

        #region Constructors

        /// <summary>
        /// Build the component.
        /// </summary>
        /// <param name="comparer">Define how sort child entities</param>
        public CNode(Comparison<IDEEntity> comparer = null)
        {
            // A null Parent marks an entity not attached under any node.
            _children = new List<IDEEntity>();
            Parent = null;
            _comparer = comparer;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Get the index of a child entity.
        /// </summary>
        /// <param name="entity">The searched child entity</param>
        /// <returns>The index of the entity in the list of child entities</returns>
        public int ChildIndex(IDEEntity entity)
        {
            return _children.IndexOf(entity);
        }

        /// <summary>
        /// Add a child to the entity, at the position given by the comparer if there is one.
        /// </summary>
        /// <param name="entity">The entity will be added in the children list</param>
        public void AddChild(IDEEntity entity)
        {
            // The child must carry its own CNode, which records its parent.
            CNode node = entity.GetComponent<CNode>();
            if (node == null)
                throw new Exception("No CNode on entity " + entity.Name);

            // Only the new parent is recorded. A previous parent's Children list is left
            // untouched.
            node.Parent = this.Entity;

            bool added = false;

            if (_comparer != null)
            {
                // Inserts before the first child that sorts strictly after the new one, so ties
                // keep insertion order. Keys 1,3,3: adding 2 goes to index 1, and adding 3 goes
                // last.
                for (int index = 0; index < _children.Count; index++)
                {
                    IDEEntity childEntity = _children[index];
                    if (_comparer(entity, childEntity) < 0)
                    {
                        _children.Insert(index, entity);
                        added = true;
                        break;
                    }
                }
            }

            // With no comparer, or when nothing sorts after the entity, it is appended.
            if (!added)
                _children.Add(entity);
        }

        /// <summary>
        /// Remove a child from an entity.
        /// </summary>
        /// <param name="entity">The entity to remove</param>
        public void Remove(IDEEntity entity)
        {
            CNode node = entity.GetComponent<CNode>();
            if (node == null)
                throw new Exception("No CNode on entity " + entity.Name);

            // Parent is cleared even if the entity was not among the children.
            node.Parent = null;

            _children.Remove(entity);
        }

        #endregion
    }
}
