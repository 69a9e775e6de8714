/*
 * Base editor for one source entity. It keeps the entities it shows, its child editors and a set
 * of tool descriptions that create and destroy entities. It raises events when entities are added,
 * created, modified or destroyed, and when entity creation starts or is canceled. Subclasses fill
 * Tools, and until they do, every tool-based query finds nothing. Leave and BeforeReloadExtension
 * pass down through all child editors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Entities;

namespace Melmedex.ACT.AppBuilder
{
    internal class IDEEditor<TEntity> : IIDEEditor where TEntity : IDEEntity
    {
        private readonly List<IDEEntity> _entities;

        /// <summary>
        /// Sub Editor for current editor
        /// </summary>
        private readonly List<IIDEEditor> _editors;

        public IEnumerable<IIDEEditor> Editors { get { return _editors; } }

        /// <summary>
        /// This property returns a reference to a IDEApp
        /// </summary>
        public IDEApp IDEApp
        {
            get
            {
                // Computed on every read from the source entity's IDERootEntity ancestor, not
                // stored.
                return SourceEntity.GetParentOfType<IDERootEntity>().IDEApp;
            }
        }

        /// <summary>
        /// This property holds the current tools for this editor.
        /// </summary>
        public IEnumerable<IDEToolInfo> Tools { get; protected set; }

        /// <summary>
        /// Visible tools only
        /// </summary>
        public IEnumerable<IDEToolInfo> VisibleTools
        {
            // The filter runs again on every enumeration, so it follows both a reassigned Tools
            // and any change to Hide.
            get { return Tools.Where(t => !t.Hide); }
        }

        /// <summary>
        /// A dictionary of strategies to sort items in the explorer
        /// key is the method name, value is the comparison of method
        /// </summary>
        public Dictionary<string, Comparison<IDEEntity>> SortMethods { get; private set; }

        protected IDEEditor(TEntity entity)
        {
            SourceEntity = entity;
            Name = entity.Name;

            _entities = new List<IDEEntity>();
            // GetType() gives the concrete subclass, so that subclass must be among the types
            // IDEEditorsInfos registered; otherwise the dictionary indexer throws
            // KeyNotFoundException.
            EditorInfo = IDEEditorsInfos.GetEditorInfoForEditor(GetType());
            _editors = new List<IIDEEditor>();
            // An empty array, not null, so CanCreate, CanDestroy and VisibleTools return false or
            // nothing rather than throwing before a subclass sets Tools.
            Tools = new IDEToolInfo[0];
            SortMethods = new Dictionary<string, Comparison<IDEEntity>>();
        }

        public virtual void Leave()
        {
            foreach (var editor in Editors)
            {
                editor.Leave();
            }
        }
        
        public virtual void BeforeReloadExtension()
        {
            foreach (var editor in Editors)
            {
                editor.BeforeReloadExtension();
            }
        }

        protected void OnExistingEntityAdded(IDEEntity entity)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot turn the call into a null invocation.
            var handler = ExistingEntityAdded;
            if (handler != null)
            {
                handler(this, new EntityEventArgs { Entity = entity });
            }
        }

        public void AddExistingEntity(IDEEntity entity)
        {
            // There is no duplicate check: adding the same entity twice lists it twice and raises
            // the event twice.
            _entities.Add(entity);
            OnExistingEntityAdded(entity);
        }

        public bool CanCreate(Type entityType)
        {
            return Tools.Any(t => t.EntityType == entityType);
        }

        public event EventHandler<EntityEventArgs> ExistingEntityAdded;
        public event EventHandler<EntityEventArgs> EntityCreated;
        public event EventHandler<EntityEventArgs> EntityModified;
        public event EventHandler<EntityEventArgs> EntityDestroyed;
        public event EventHandler<ToolInfoEventArgs> CreateEntityStarted;
        public event EventHandler<ToolInfoEventArgs> CreateEntityCanceled;

        public IDEEntity CreateEntity(IDEToolInfo toolInfo, IDEProperties tool = null)
        {

             // A null result from the tool means nothing was created, so no list change and no
             // event follows.
             var newEntity = (toolInfo.CreateEntity(tool));
            {
                if (newEntity != null)
                {
                    // Adding first means ExistingEntityAdded fires before the parent's change
                    // notification and before EntityCreated.
                    AddExistingEntity(newEntity);

                    // 2) notify creation of the entity
                    newEntity.Parent.NotifyChange();

                    var handler = EntityCreated;
                    if (handler != null)
                    {
                        handler(this, new EntityEventArgs { Entity = newEntity });
                    }

                    return newEntity;
                }
                return null;
            }
        }

        public IDEProperties GetEditProperties(IDEEntity entity)
        {
            var properties = entity.GetComponent<CProperties>();
            // Entities without a CProperties component have nothing to edit, and callers get null.
            if (properties == null) return null;
            return properties.GetProperties();
        }

        public void StartCreateEntity(IDEToolInfo toolInfo)
        {
            var handler = CreateEntityStarted;
            if (handler != null)
            {
                var args = new ToolInfoEventArgs { ToolInfo = toolInfo };
                handler(this, args);
            }
        }

        public void StartCreateEntity(String toolname)
        {
            // If no tool has this name, tool is null and handlers still receive a ToolInfo of
            // null.
            IDEToolInfo tool = Tools.FirstOrDefault(ti => ti.Name == toolname);
            StartCreateEntity(tool);
        }

        public void ApplyEditProperties(IDEEntity entity, IDEProperties properties)
        {
            var cProperties = entity.GetComponent<CProperties>();
            // Without a CProperties component nothing is read, and there is no change notification
            // or EntityModified event.
            if (cProperties == null) return;
            cProperties.ReadProperties(properties);

            entity.NotifyChange();

            var handler = EntityModified;
            if (handler != null)
            {
                handler(this, new EntityEventArgs { Entity = entity });
            }
        }

        private IEnumerable<IDEToolInfo> GetToolsForEntity(IDEEntity entity)
        {
            // IsInstanceOfType matches subclasses too, so a tool for a base entity type also
            // applies to every derived entity.
            return Tools.Where(tool => tool.EntityType.IsInstanceOfType(entity));
        }

        public virtual bool CanDestroy(IDEEntity entity)
        {
            return (GetToolsForEntity(entity)).Any(t => t.CanDestroy());
        }

        public bool DestroyEntity(IDEEntity entity)
        {
            // Only the first tool in Tools order that allows destruction is used, so the order of
            // Tools decides which tool destroys the entity.
            var firstToolInfo = GetToolsForEntity(entity).FirstOrDefault(t => t.CanDestroy());
            if (firstToolInfo == null) return false;

            var bRes = firstToolInfo.DestroyEntity(entity);
            if (bRes)
            {
                // The steps below run only after the tool reports success, so a failed destroy
                // leaves the list, the node tree and the events untouched.
                _entities.Remove(entity);

                var cNode = entity.GetComponent<CNode>();
                if (cNode != null && cNode.Parent != null) cNode.Parent.GetComponent<CNode>().Remove(entity);

                // Notifies the editor's source entity, whereas creation notifies the new entity's
                // parent.
                SourceEntity.NotifyChange();
                var handler = EntityDestroyed;
                if (handler != null)
                {
                    handler(this, new EntityEventArgs { Entity = entity });
                }
            }

            return bRes;
        }

        public virtual bool CanDuplicate(IDEEntity entity)
        {
            // Duplication is off by default; subclasses override this together with Duplicate.
            return false;
        }

        public virtual void Duplicate(IDEEntity entity)
        {
            // The base version copies nothing and only signals a change.
            SourceEntity.NotifyChange();
        }

        public string Name { get; set; }

        public IEnumerable<IDEEntity> Entities { get { return _entities; } }

        public TEntity SourceEntity { get; private set; }

        public IDEEntity SourceIEntity
        {
            // The same object as SourceEntity, typed as the non-generic base.
            get { return (IDEEntity)SourceEntity; }
        }

        public EditorInfo EditorInfo { get; private set; }


        public void AddEditor(IIDEEditor editor)
        {
            // No duplicate check, so an editor added twice receives Leave and
            // BeforeReloadExtension twice.
            _editors.Add(editor);
        }

        public void RemoveEditor(IIDEEditor editor)
        {
            _editors.Remove(editor);
        }

        public virtual void CancelCreateEntity(IDEToolInfo toolInfo)
        {
            var handler = CreateEntityCanceled;
            if (handler != null)
            {
                var args = new ToolInfoEventArgs { ToolInfo = toolInfo };
                handler(this, args);
            }
        }

        public virtual EditorHelpInfo GetHelpInfo()
        {
            // Null means the editor offers no help.
            return null;
        }
    }
}
