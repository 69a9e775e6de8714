using System;
using System.Collections.Generic;
using System.Drawing;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Components;

namespace Melmedex.ACT.AppBuilder
{
    /// <summary>
    /// Base class of all Applet Designer entities.
    /// </summary>
    public abstract class IDEEntity
    {
        /// <summary>
        /// Event cature when Name changes
        /// </summary>
        public event EventHandler<EntityEventArgs> NameChanged;

        private string _name;

        /// <summary>
        /// Event capture when Image changes
        /// </summary>
        public event EventHandler<EntityEventArgs> ImageChanged;

        private string _image;

        /// <summary>
        /// Creates an Applet Designer entity attached to its parent editor.
        /// </summary>
        /// <param name="parent">
        /// Parent editor container.
        /// </param>
        protected IDEEntity(IIDEEditor parent)
        {
            ParentEditor = parent;
            if (parent != null)
            {
                // Without an editor, Parent stays null and the entity counts as the root of its
                // chain.
                Parent = ParentEditor.SourceIEntity;
            }
            // Parent must already be set, because the search walks up from this entity. It starts
            // with the entity itself, so a root entity finds itself. If nothing in the chain is an
            // IDERootEntity, the search returns null and reading IDEApp throws.
            IDEApp = GetParentOfType<IDERootEntity>().IDEApp;

            // GetType() gives the most derived type even inside the base constructor, so each
            // subclass gets its own defaults.
            DefaultImage = IDEEntityInfos.GetEntityInfo(GetType()).DefaultImage;
            Image = DefaultImage;
            DefaultName = IDEEntityInfos.GetEntityInfo(GetType()).DefaultName;
            Name = DefaultName;
            // The component table is created last, after the Name and Image setters have run the
            // virtual change hooks. An override that queries components during construction gets
            // false or null because HasComponent checks for null.
            _components = new Dictionary<Type, IDEComponent>();
        }

        /// <summary>
        /// Gets and set the parent IIDEEditor for this entity.
        /// </summary>
        public IIDEEditor ParentEditor { get; private set; }

        /// <summary>
        /// Gets and sets the parent IDEEntity for this entity
        /// </summary>
        public IDEEntity Parent { get; private set; }

        /// <summary>
        /// (Optional) reference to the parent IDE
        /// </summary>
        public IDEApp IDEApp { get; protected set; }

        /// <summary>
        /// Gets and sets the DefaultName
        /// </summary>
        public string DefaultName { get; set; }

        /// <summary>
        /// Gets and sets the Actual Name
        /// </summary>
        public string Name
        {
            get { return _name; }
            protected set
            {
                // CompareOrdinal accepts nulls: null to null raises nothing, but null to a value,
                // or a value to null, raises NameChanged.
                if (string.CompareOrdinal(_name, value) == 0)
                {
                    return;
                }
                _name = value;
                OnNameChanged();
            }
        }

        /// <summary>
        /// Fires the NameChanged event.
        /// </summary>
        protected virtual void OnNameChanged()
        {
            if (NameChanged != null)
            {
                NameChanged(this, new EntityEventArgs { Entity = this });
            }
        }

        /// <summary>
        /// Gets and sets the defaulkt image name for the IDEEntity
        /// </summary>
        public string DefaultImage { get; set; }

        /// <summary>
        /// Gets and sets the current Image string
        /// </summary>
        public string Image
        {
            get { return _image; }
            set
            {
                if (string.CompareOrdinal(_image, value) == 0)
                {
                    return;
                }
                _image = value;
                OnImageChanged();
            }
        }

        /// <summary>
        /// Fires the ImageChanged event
        /// </summary>
        protected virtual void OnImageChanged()
        {
            if (ImageChanged != null)
            {
                ImageChanged(this, new EntityEventArgs { Entity = this });
            }
        }

        private bool IsSameOrSubclass(Type potentialBase, Type potentialDescendant)
        {
            return potentialDescendant.IsSubclassOf(potentialBase)
                   || potentialDescendant == potentialBase;
        }

        /// <summary>
        /// Returns the parents of this IDEEntity
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IDEEntity> GetParents()
        {
            // Nearest parent first, lazily, and this entity is not included.
            IDEEntity parent = Parent;
            while (parent != null)
            {
                yield return parent;
                parent = parent.Parent;
            }
        }

        /// <summary>
        /// Returns a parent of this IDEEntity if its type is of type t
        /// </summary>
        /// <param name="t">searched parent type</param>
        /// <returns></returns>
        public IDEEntity GetParentOfType(Type t)
        {
            IDEEntity parent = this;
            // The loop stops at the first match or at the root. Reaching the root does not mean a
            // match, so the test below is repeated.
            while (parent.Parent != null && !IsSameOrSubclass(t, parent.GetType()))
            {
                parent = parent.Parent;
            }

            if (IsSameOrSubclass(t, parent.GetType()))
            {
                return parent;
            }
            return null;
        }

        /// <summary>
        /// Returns a parent of this IDEEntity if its type is of type T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetParentOfType<T>() where T : IDEEntity
        {
            // A non-null result is the same type as T or derives from it, so this cast cannot
            // fail. A null result passes through as null.
            return (T)GetParentOfType(typeof(T));
        }

        /// <summary>
        /// Event detecting modificaitons to the IDEEntity
        /// </summary>
        public event EventHandler<EntityEventArgs> Modified;

        /// <summary>
        /// Notifies the Entity tree of a modification and triggers the Modified event
        /// </summary>
        /// <param name="entity"></param>
        protected virtual void NotifyChange(IDEEntity entity)
        {
            // This entity's handlers run before its ancestors'. Every ancestor up to the root
            // raises Modified, always carrying the entity that first changed.
            if (Modified != null)
            {
                Modified(this, new EntityEventArgs { Entity = entity });
            }

            if (Parent != null)
            {
                Parent.NotifyChange(entity);
            }
        }

        /// <summary>
        /// Notifies the Entity tree of a modification and triggers the Modified event
        /// </summary>
        public void NotifyChange()
        {
            NotifyChange(this);
        }

        /// <summary>
        /// Return true if the entity should be editable
        /// </summary>
        /// <returns></returns>
        public bool IsEditable()
        {
            // Editable only when a CProperties component was added under exactly that type.
            if (GetComponent<CProperties>() == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Return true if the entity is valid. Othewise the invalid cause is returned in
        /// the message
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public virtual bool IsValid(out string message)
        {
            // By default the entity is valid with an empty message. Overrides report the cause in
            // the message.
            message = "";
            return true;
        }

        private readonly Dictionary<Type, IDEComponent> _components;

        /// <summary>
        /// Gets whether a component of type T exists already or not
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public bool HasComponent<T>() where T : IDEComponent
        {
            if (_components == null)
            {
                return false;
            }

            return _components.ContainsKey(typeof(T));
        }

        /// <summary>
        ///Gets the component of type T. If the component is not found, returns null
        /// </summary>
        /// <typeparam name="T">types of components</typeparam>
        /// <returns></returns>
        public T GetComponent<T>() where T : IDEComponent
        {
            if (!HasComponent<T>())
            {
                return null;
            }

            return (T)_components[typeof(T)];
        }

        /// <summary>
        /// Adds a component of Type T to the collection of components. If a compoennt with
        /// this type already exists, throw an exception.
        /// </summary>
        /// <typeparam name="T">type of component</typeparam>
        /// <param name="component">the actual component</param>
        /// <returns></returns>
        public T AddComponent<T>(T component) where T : IDEComponent
        {
            if (HasComponent<T>())
            {
                throw new Exception("This type of component is already present");
            }
            // Entity is assigned only after the duplicate check, so a rejected component is left
            // unchanged.
            component.Entity = this;
            // The key is the type argument T, not the component's runtime type. A derived
            // component added as its base type is found only through that base type.
            _components.Add(typeof(T), component);
            return component;
        }
    }
}
