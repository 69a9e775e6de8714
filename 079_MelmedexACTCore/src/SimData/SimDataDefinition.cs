using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using XmlUserObject = Melmedex.ACT.Core.XmlDataModel.Application.UserObject;

namespace Melmedex.ACT.Core.SimData
{
    /// <summary>
    /// Defines a simulation data.
    /// </summary>
    [Serializable]
    public class SimDataDefinition : Melmedex.ACT.Interop.IObjectDefinition, System.Runtime.Serialization.ISerializable
    {
        #region Internal members

        /// <summary>
        /// Extension associated to object.
        /// </summary>
        public Extension Extension;
        
        /// <summary>
        /// Written only through the Target setter, which checks it against the supported targets.
        /// </summary>
        ObjectLocationDescriptor _target;

        #endregion // Internal members

        #region Public Members
        
        /// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        public Type ObjectType { get; set; }

        /// <summary>
        /// Gets or sets the Melmedex API object description attribute.
        /// </summary>
        public SimEntityAttribute ObjectAttribute { get; set; }

        /// <summary>
        /// Gets or sets the object name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the object caption.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets the object version.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Gets or sets the associated data model.
        /// </summary>
        public XmlDataModel.SimEntity DataModel { get; set; }

        /// <summary>
        /// Gets or sets the object icon.
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the object is contextual.
        /// </summary>
        public bool Contextual { get; set; }

        /// <summary>
        /// Gets or sets the name of the function responsible for the enabling the Add button.
        /// </summary>
        public string CallbackNameCanAdd { get; set; }
        
        /// <summary>
        /// Gets the custom attributes.
        /// </summary>
        public IAttributeCollection CustomAttributes { get; protected set; }

        /// <summary>
        /// Gets a read-only collection of attributes.
        /// </summary>
        public IDictionary<string, object> Attributes
        {
            // A new read-only wrapper is built on each access; callers cannot change the cached
            // values.
            get { return new Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>(_attributes); }
        }
        #endregion // Public Members

        #region Properties

        /// <summary>
        /// Gets the target.
        /// </summary>
        public ObjectLocationDescriptor Target
        {
            get { return _target; }
            private set
            {
                // SupportedTargets is set only when an entity attribute is given; otherwise it is
                // null and setting Target throws.
                if (SupportedTargets.Length > 0)
                {
                    var isValid = SupportedTargets.Any(target => target.AreEqual(value));
                    // An unsupported target is logged and ignored, leaving the previous target in
                    // place.
                    if (!isValid)
                    {
                        string message = Melmedex.Core.Locale.Message.Format("Invalid target for entity '{0}'.", Name);
                        Log.WriteError(message);
                        return;
                    }
                }
                _target = value;
            }
        }

        /// <summary>
        /// Gets a list of supported targets.
        /// </summary>
        public ObjectLocationDescriptor[] SupportedTargets { get; private set; }

        /// <summary>
        /// Gets the object identifier.
        /// </summary>
        public ObjectIdentifier TargetObjectIdentifier
        {
            get
            {
                if (Target == null)
                    return null;
                return Target.ObjectIdentifier;
            }
        }

        /// <summary>
        /// Gets the object location.
        /// </summary>
        public ObjectLocationEnum TargetObjectLocation
        {
            get
            {
                // No target means the object applies to itself.
                if (Target == null)
                    return ObjectLocationEnum.Self;
                return Target.ObjectLocation;
            }
        }

        #endregion // Properties

        #region Private Members

        /// <summary>
        /// Dictionary used to cache set property values.
        /// </summary>
        private readonly Dictionary<string, object> _attributes = new Dictionary<string, object>();

        #endregion // Private Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SimDataDefinition"/> class.
        /// </summary>
        /// <param name="type">Type of simulation data.</param>
        /// <param name="attribute">Entity attribute.</param>
        public SimDataDefinition(Type type, SimEntityAttribute attribute)
        {
            ObjectType = type;
            ObjectAttribute = attribute;

            CustomAttributes = new AttributeCollection();
            Icon = "";

            // Without an attribute, Contextual, SupportedTargets and Target keep their defaults.
            if (attribute != null)
            {
                // Every entity kind except "Object" is contextual by default.
                Contextual = ObjectAttribute.Name != "Object";
                // Target attributes with no ApplyTo apply to every entity kind; the others apply
                // only to the matching name.
                SupportedTargets = type.GetAttributes<TargetObjectAttribute>().Where(attr => attr.ApplyTo == null || attr.ApplyTo == ObjectAttribute.Name).Select(attr => new ObjectLocationDescriptor(new ObjectIdentifier(attr.Type), attr.Location)).ToArray();

                var defaultTarget = type.GetAttributes<TargetObjectAttribute>().Where(attr => attr.ApplyTo == null || attr.ApplyTo == ObjectAttribute.Name).FirstOrDefault(attr => attr.IsDefault);
                if (defaultTarget != null)
                {
                    // Goes through the setter, so SupportedTargets must already be filled.
                    Target = new ObjectLocationDescriptor(new ObjectIdentifier(defaultTarget.Type), defaultTarget.Location);
                }
            }
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Checks if the object can be added to the specified parent location.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        /// <param name="location">Location.</param>
        /// <returns><c>true</c> if the object can be added; <c>false</c> otherwise.</returns>
        public bool CanAdd(IApplicationObject parent, ObjectLocationEnum location)
        {
            // A null target puts no limit on the parent or location.
            if (Target != null)
            {
                // check if parent/location is compatible with target
                if (!Target.IsValidLocation(parent, location))
                    return false;
            }

            // auto validation doesn't exist/is not used if CallbackNameCanAdd is null or empty
            var engine = new CanAdd(Extension.ApplicationContext.ApplicationAPI);
            // Requires Extension to be set, otherwise this throws.
            engine.Initialize(Extension.ScriptScope, CallbackNameCanAdd, Extension.ScriptEngine.Operations);
            // Used when no CanAdd callback is named, so adding is allowed by default.
            engine.DefaultValue = true;
            return engine.Invoke((parent != null) ? parent.DataModelObject : null, Name);
        }

        /// <summary>
        /// Reads the data model.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        public virtual void ReadDataModel(XmlDataModel.SimEntity dataModel)
        {
            DataModel = dataModel;
            Name = dataModel.Name;
            Caption = dataModel.Caption;
            Version = dataModel.Version;
            Icon = dataModel.Icon;

            // Exact type tests: subclasses of these types keep the Contextual value from the
            // constructor.
            if (dataModel.GetType() == typeof(Load))
                Contextual = (dataModel as Load).Contextual;
            else if (dataModel.GetType() == typeof(Result))
                Contextual = (dataModel as Result).Contextual;
            else if (dataModel.GetType() == typeof(XmlDataModel.Object))
                Contextual = (dataModel as XmlDataModel.Object).Contextual;
            else if (dataModel.GetType() == typeof(Solver))
                Contextual = (dataModel as Solver).Contextual;

            // Replaces a default target from attributes, but only if the new one is supported.
            ReadTarget(dataModel);

            if (dataModel.Attributes != null)
            {
                // fill sim data attribute collection (from SIM data model)
                (CustomAttributes as AttributeCollection).FillStaticAttributesFromXml(dataModel.Attributes);
            }

            if (dataModel.CanAdd != null)
            {
                CallbackNameCanAdd = dataModel.CanAdd.FunctionName;
            }
            
            // Each value is stored under the first mapped property's name; a second entry with the
            // same name makes Add throw.
            foreach (var dataModelProperty in dataModel.AttributePropertySet)
            {
                // look for corresponding property in SimEntity derived object
                var dataModelPropertyName = dataModelProperty.Name;
                var properties = ObjectType.GetProperties().Where(p => p.GetAttributes<DataModelAttributeMapAttribute>().Any(attr => attr.PropertyName == dataModelPropertyName));
                if (properties.Any())
                {
                    _attributes.Add(properties.FirstOrDefault().Name, dataModelProperty.GetValue(dataModel, null));
                }
            }
        }

        private void ReadTarget(XmlDataModel.SimEntity dataModel)
        {
            var dataModelObject = dataModel as XmlDataModel.Object;
            var dataModelExtensionObject = dataModel as XmlDataModel.ExtensionObject;

            XmlDataModel.Target target = null;
            if (dataModelObject != null)
            {
                target = dataModelObject.Target;
            }
            else if( dataModelExtensionObject != null)
            {
                target = dataModelExtensionObject.Target;
            }

            if (target == null)
                return;

            // Unlike attribute targets, this identifier also carries the target name.
            Target = new ObjectLocationDescriptor(new ObjectIdentifier(target.Type, target.Name), target.Location);
        }

        #endregion // Methods

        #region ISerializable interface

        /// <summary>
        /// Initializes a new instance of the <see cref="SimDataDefinition"/> class.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected SimDataDefinition(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
        }

        /// <summary>
        /// Gets the serialization data.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
        }

        #endregion // ISerializable interface
    }
}
