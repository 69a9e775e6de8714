/*
 * Holds the host object and user method for a custom definition and keeps the simulation entity it
 * was bound to. BindEntity casts the given entity to SimExtensionObject and stores it, and Entity
 * returns what was stored. The two user-facing wrappers for optimization criteria and parameters
 * keep a reference to an instance and read HostExtensionObject and ExtensionMethod from it on each
 * access.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.DesignXplorer.Commands
{
    public class DXCustomDefinition : IApplicationEntity
    {
        public DXCustomDefinition()
        {
            HostExtensionObject = null;
            ExtensionMethod = null;
        }

        public object HostExtensionObject { get; set; }

        public IUserObject ExtensionMethod { get; set; }

        private SimExtensionObject _extensionObject;

        public void BindEntity(SimEntity entity, bool isFirst)
        {
            // The explicit cast throws InvalidCastException for any other kind of SimEntity, and a
            // null entity is stored as null.
            _extensionObject = (SimExtensionObject)entity;
        }

        public void NotifyChange()
        {
        }

        public void SetAsActiveObject()
        {
        }

        public void Dispose()
        {
        }

        public SimEntity Entity
        {
            get
            {
                // Null until BindEntity has run.
                return _extensionObject;
            }
        }

        public IEnumerable<int> DefaultGeometryIds
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public ISelectionInfo DefaultScoping
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public bool AreEqual(IApplicationObject other)
        {
            throw new NotImplementedException();
        }

        public ACT.Core.Application.Model.ObjectIdentifier ObjectIdentifier { get; private set; }

        public ObjectLocationEnum ObjectLocation { get; private set; }

        public IApplicationObject Parent { get; private set; }

        public IDataModelObject DataModelObject { get; private set; }
    }
}
