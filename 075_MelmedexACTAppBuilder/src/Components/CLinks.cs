using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.AppBuilder.Components
{
    /// <summary>
    /// Component that manages the links of an entity to others entities.
    /// </summary>
    public class CLinks : IDEComponent
    {
        #region Properties

        /// <summary>
        /// List of the entities which are linked by this entity.
        /// </summary>
        private List<IDEEntity> Links { get; set; }

        /// <summary>
        /// List of the entities which have this entity as a link.
        /// </summary>
        private List<IDEEntity> ReverseLinks { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// This event is raised whenever a new entity is linked by this entity.
        /// </summary>
        public event EventHandler<LinkManagementEventArgs> LinkAdded;

        /// <summary>
        /// This event is raised whenever an entity is no more linked by this entity.
        /// </summary>
        public event EventHandler<LinkManagementEventArgs> LinkRemoved;

        #endregion

        #region Constructors

        /// <summary>
        /// Build a component where an entity is linked to any other entities.
        /// </summary>
        public CLinks()
        {
            Links = new List<IDEEntity>();
            ReverseLinks = new List<IDEEntity>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add an entity as a link of this entity, and this entity as a reverse link of the added entity.
        /// </summary>
        /// <param name="entity">New entity who is a link of this entity</param>
        public void AddLink(IDEEntity entity)
        {
            // There is no duplicate check. Adding twice stores the entity twice on both sides, and
            // one RemoveLink removes only one occurrence.
            Links.Add(entity);

            // Both sides are updated together, so the target's reverse list mirrors this list.
            CLinks links = entity.GetComponent<CLinks>();
            links.ReverseLinks.Add(Entity);

            if (LinkAdded != null)
                LinkAdded(this, new LinkManagementEventArgs(entity));
        }

        /// <summary>
        /// Remove an entity as a link of this entity, and this entity as a reverse link of the removed entity.
        /// </summary>
        /// <param name="entity">The entity to remove</param>
        public void RemoveLink(IDEEntity entity)
        {
            // Both removals are attempted, and the event fires even if the entity was not linked.
            Links.Remove(entity);

            CLinks links = entity.GetComponent<CLinks>();
            links.ReverseLinks.Remove(Entity);

            if (LinkRemoved != null)
                LinkRemoved(this, new LinkManagementEventArgs(entity));
        }

        /// <summary>
        /// Remove all the links related to this entity.
        /// </summary>
        public void RemoveAllLinks()
        {
            // Snapshot needed because RemoveLink changes Links while looping. Iterating the live
            // list would throw InvalidOperationException.
            List<IDEEntity> links = Links.ToList();
            foreach (IDEEntity link in links)
                RemoveLink(link);

            // Each owner's RemoveLink takes this entity out of ReverseLinks, hence the copy here
            // too.
            List<IDEEntity> reverseLinks = ReverseLinks.ToList();
            foreach (IDEEntity link in reverseLinks)
                link.GetComponent<CLinks>().RemoveLink(Entity);
        }

        /// <summary>
        /// Get the list of entities linked by this entity.
        /// </summary>
        /// <returns>List of entity linked by this entity</returns>
        public IEnumerable<IDEEntity> GetLinks()
        {
            // Returns the live list, not a copy, so iterating it while links change throws.
            return Links;
        }

        /// <summary>
        /// Get the list of entities linked in reference by this entity.
        /// </summary>
        /// <returns>List of entity that reference this entity as a link</returns>
        public IEnumerable<IDEEntity> GetReverseLink()
        {
            return ReverseLinks;
        }

        /// <summary>
        /// Check if the current entity is linked to another entity.
        /// </summary>
        /// <param name="entity">Entity tested to know if it is linked</param>
        /// <returns>True if this entity is linked to the tested entity</returns>
        public bool IsLinkedTo(IDEEntity entity)
        {
            // Checks outgoing links only; reverse links are ignored.
            return (Links.Contains(entity));
        }

        #endregion
    }
}
