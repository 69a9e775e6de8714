using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;



namespace Melmedex.ACT.WorkBench.Schematic
{
    /// <summary>
    /// Represents the definition of a task in the schematic.
    /// </summary>
    [Published()]
    public partial class UserTaskTemplate : IUserObject, IDataModelObject
    {
        /// <summary>
        /// Stored as the base type but only ever set from a TaskTemplate, so the cast in Entity
        /// yields null only when null was passed in.
        /// </summary>
        private SimDataDefinition _entity;
        public UserTaskTemplate(TaskTemplate entity)
        {
            _entity = entity;
        }

        internal TaskTemplate Entity
        {
            // A null entity makes every member below throw NullReferenceException.
            get { return _entity as TaskTemplate; }
        }

        /// <summary>
        /// Gets the corresponding internal object.
        /// </summary>
        [Published()]
        public virtual object InternalObject
        {
            get { return Entity.InternalObject; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return Entity.Name; }
        }

        /// <summary>
        /// Gets the caption of the object.
        /// </summary>
        /// <value>
        /// The caption to display if any.
        /// </value>
        public string Caption
        {
            // Read-only here, unlike UserTaskGroupTemplate.Caption, which has a setter.
            get { return Entity.Caption; }
        }

        /// <summary>
        /// Gets the extension that defines this object.
        /// </summary>
        public IExtension Extension
        {
            get { return Entity.Extension; }
        }

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        public IAttributeCollection Attributes
        {
            get { return Entity.CustomAttributes; }
        }
    }
}
