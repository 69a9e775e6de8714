using System;
using System.Collections.Generic;

using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserObject
{
    /// <summary>
    /// This interface describes a user-derived object.  User objects are the primary
    /// "custom object" in the ACT framework.
    /// </summary>
    [PublishedAttribute]
	[PublishedApplication("All")]
	public interface IUserObject : IDataModelObject
    {
        /// <summary>
        /// Gets the unique id of this object instance.  No two objects will have the 
        /// same id (unique within the context of the model?)
        /// </summary>
        [PublishedAttribute]
        Int32 Id { get; }
        /// <summary>
        /// Gets the name of this object.  The name describes what the userobject is, e.g. Temperature
        /// or StaticStructural.
        /// </summary>
        [PublishedAttribute]
        String Name { get; }
        /// <summary>
        /// Gets the integer-based version of this object.
        /// </summary>
        [PublishedAttribute]
        Int32 Version { get; }
        /// <summary>
        /// Gets the string-based version of this object, i.e. clean, dirty, up to date
        /// </summary>
        [PublishedAttribute]
        String State { get; }
        /// <summary>
        /// Gets the caption, or user-defined, name of this object.  If a custom
        /// name exists, this will be a string value, otherwise, the value will
        /// be the actual name (e.g. StaticStructural)
        /// </summary>
        [PublishedAttribute]
        String Caption { get; }
        /// <summary>
        /// Gets the string-based icon, or PNG filepath name, of the icon used to 
        /// describe the type of UserObject.  This could be a generic built-in icon
        /// (e.g. an MELMEDEX or WB icon) or a derivative icon such as cone.png etc.
        /// </summary>
        [PublishedAttribute]
        String Icon { get; }
        /// <summary>
        /// Gets the extension in which this object is contained.  This would be used if the user needs information about the 
        /// class, i.e. file path, or any other supporting information not directly contained
        /// in the UserObject.
        /// </summary>
        [PublishedAttribute]
        IExtension Extension { get; }
        /// <summary>
        /// Gets a reference to the object which is driving the feature or task.  In the case of
        /// a custom geometry object, this controller would be the UserGeometry.cs class
        /// </summary>
        [PublishedAttribute]
		Object Controller { get; }
        /// <summary>
        /// Gets a reference to the attributes of this object.  Attributes are defined
        /// as properties which are translatable between tasks or through the cell
        /// workflow.
        /// 
        /// Attributes would not make sense in cases where there aren't potential
        /// destinations in which they could be input (or connected)
        /// </summary>
        [PublishedAttribute]
        IAttributeCollection Attributes { get; }
        /// <summary>
        /// Gets a reference to the collection of properties in which are
        /// contained from the SVB (XML) file describing the custom object.
        /// 
        /// Examples include properties such as thermal conductivity, x-, y-, z-
        /// position coordinates, counts, expressions etc.
        /// </summary>
        [PublishedAttribute]
        IPropertyCollection Properties { get; }
        /// <summary>
        /// This gets a list of all the properties contained within the object.  Since
        /// the various property types support their own properties, this returns
        /// a flat list of all properties contained in this object and all properties
        /// contained *within* the property collections.
        /// </summary>
        [PublishedAttribute]
        IEnumerable<ISimProperty> AllProperties { get; }
        /// <summary>
        /// This function must be called from any derivative class when its state or properties have changed.
        /// This notifies the controller, or parent object, that it must perform a set of functions to bring
        /// itself up to date.
        /// </summary>
        [PublishedAttribute]
        void NotifyChange();
        /// <summary>
        /// This returns a list of child objects contained within this UserObject. Only objects which
        /// were added using the AddChild() or similar method will be returned in this
        /// list.
        /// </summary>
        IEnumerable<IUserObject> Children { get; }
	}
}
