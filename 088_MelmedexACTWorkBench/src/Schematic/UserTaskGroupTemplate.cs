/*
 * Exposes a TaskGroupTemplate through a published wrapper by forwarding each property to the
 * wrapped entity, so reads always reflect the entity's current values. Only Caption and HeaderText
 * can be set, and their setters write straight into the entity rather than keeping a copy.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;



namespace Melmedex.ACT.WorkBench.Schematic
{
    [Published()]
    public partial class UserTaskGroupTemplate : IUserObject, IDataModelObject
    {
        /// <summary>
        /// Held as the base SimDataDefinition, but the constructor only accepts a
        /// TaskGroupTemplate, so it holds a TaskGroupTemplate or null.
        /// </summary>
        private SimDataDefinition _entity;
        public UserTaskGroupTemplate(TaskGroupTemplate entity)
        {
            _entity = entity;
        }
        
        /// <summary>
        /// The as cast recovers the derived type; if the constructor was given null, this is null
        /// and every property below throws NullReferenceException.
        /// </summary>
        internal TaskGroupTemplate Entity
        {
            get { return _entity as TaskGroupTemplate; }
        }

        [Published()]
        public string Name
        {
            get
            {
                return Entity.Name;
            }
        }

        [Published()]
        public string Caption
        {
            get
            {
                return Entity.Caption;
            }
            set
            {
                Entity.Caption = value;
            }
        }

        [Published()]
        public string HeaderText
        {
            get
            {
                return Entity.HeaderText;
            }
            set
            {
                Entity.HeaderText = value;
            }
        }

        [Published()]
        public string Category
        {
            get
            {
                return Entity.Category;
            }
        }

        [Published()]
        public string Abbreviation
        {
            get
            {
                return Entity.Abbreviation;
            }
        }

        [Published()]
        public bool IsParametricGroup
        {
            get { return Entity.IsParametricGroup; }
        }

        [Published()]
        public object InternalObject
        {
            get { return Entity.InternalObject; }
        }

        public IExtension Extension
        {
            get { return Entity.Extension; }
        }

        /// <summary>
        /// Attributes maps to the entity's CustomAttributes collection.
        /// </summary>
        public IAttributeCollection Attributes
        {
            get { return Entity.CustomAttributes; }
        }
    }
}
