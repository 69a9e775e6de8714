namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.ACT.Core.Application.Model;
    using Melmedex.ACT.Interfaces.DataModel;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.DesignXplorer.API.Common;


    /// <summary>
    /// Implementation of IApplicationObject used by DXCustomDefinition as HostExtensionObject
    /// </summary>
    public class DXApplicationObject : IApplicationObject
    {
        /// <summary>
        /// Equality is by id, target name and extension method name, so all three should be set.
        /// </summary>
        public DXApplicationObject(string id, IUserExtensionObject userExtensionObject, string targetName)
        {
            this.Id = id;
            this.UserExtensionObject = userExtensionObject;
            this.TargetName = targetName;
        }

        #region IApplicationObject Members

        /// <summary>
        /// Gets the data model object.
        /// </summary>
        public IDataModelObject DataModelObject
        {
            get
            {
                // The user extension object itself serves as the data model object.
                return this.UserExtensionObject;
            }
        }

        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        public ObjectIdentifier ObjectIdentifier
        {
            get
            {
                // A new identifier is built on every read, always typed as Output with the target
                // name.
                return new ObjectIdentifier(ObjectTypeEnum.Output, this.TargetName);
            }
        }

        /// <summary>
        /// Gets the object location.
        /// </summary>
        public ObjectLocationEnum ObjectLocation
        {
            get
            {
                return ObjectLocationEnum.Block;
            }
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        public IApplicationObject Parent
        {
            get
            {
                // This object is always top level; callers walking parents stop here.
                return null;
            }
        }

        /// <summary>
        /// Determines if the other application object is equal to this one.
        /// </summary>
        /// <param name="other">The other application object to compare to this one.</param>
        public bool AreEqual(IApplicationObject other)
        {
            DXApplicationObject dxApplicationObject = other as DXApplicationObject;
            if (dxApplicationObject == null)
            {
                return false;
            }

            // The method-name comparison dereferences both extension objects, so neither may be
            // null when ids and targets already match.
            return dxApplicationObject.Id == this.Id && dxApplicationObject.TargetName == this.TargetName && dxApplicationObject.UserExtensionObject.ExtensionMethod.Name == this.UserExtensionObject.ExtensionMethod.Name;
        }

        #endregion

        #region IApplicationObject Properties

        /// <summary>
        /// Gets the id.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets UserApplicationObject.
        /// </summary>
        public IUserExtensionObject UserExtensionObject { get; private set; }

        /// <summary>
        /// Gets the target (userextensionobject) name.
        /// </summary>
        public string TargetName { get; private set; }

        #endregion
    }
}
