using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Core.XmlDataModel.Language;
using System.Collections;
using Object = System.Object;

namespace Melmedex.ACT.Core.Xml
{
    /// <summary>
    /// Describe an attribute belonging to a tag in a XML file.
    /// </summary>
    public class AttributeInfo
    {
        /// <summary>
        /// Name of the attribute
        /// </summary>
        public string Name;

        /// <summary>
        /// PropertyInfo corresponding to the attribute in the definition class
        /// </summary>
        public PropertyInfo Prop;

        /// <summary>
        /// Attribute (useful for the DefaultValue)
        /// </summary>
        public XmlAttributeAttribute Attribute;

        /// <summary>
        /// Description of the attribute
        /// </summary>
        public string Description;

        /// <summary>
        /// Returns description
        /// </summary>
        /// <returns></returns>
        public string GetDescription()
        {
            // An empty or null Description falls back to the attribute's own description, so
            // Attribute must be set whenever Description is not.
            return !String.IsNullOrEmpty(Description) ? Description : Attribute.Description;
        }
    }

    /// <summary>
    /// Describe possible children tags inside a tag.
    /// </summary>
    public class ChildrenInfo
    {
        /// <summary>
        /// Property corresponding to this info. Mainly useful for use the getter and setter.
        /// </summary>
        public PropertyInfo Prop;

        /// <summary>
        /// Attribute corresponding to the possible children tags.
        /// </summary>
        public XmlChildrenTagsAttribute Attribute;

        /// <summary>
        /// Type of the children
        /// </summary>
        public Type Type;

        /// <summary>
        /// Flag to tell if the property associated to this children is a collection (and so, may contain a lot of sub-children)
        /// </summary>
        public bool PropertyIsACollection;

        /// <summary>
        /// Information of the available children
        /// </summary>
        public List<TagInfo> TagInfos;

        /// <summary>
        /// Description of the children tags
        /// </summary>
        public string Description;

        
        /// <summary>
        /// Return the list of children corresponding to this children info for the given tag.
        /// </summary>
        /// <param name="tag">Tag where to find children</param>
        /// <returns>List of children</returns>
        public IEnumerable<XmlDataModel.Tag> GetChildrenForTag(XmlDataModel.Tag tag)
        {
            var prop = Prop;

            // The property may hold a list of tags or a single tag; both shapes are handled below.
            var res = prop.GetValue(tag, null);
            
            // The result can be a collection of tags, or one tag.
            var resCollection = res as IEnumerable<XmlDataModel.Tag>;
            // A single tag is wrapped in a one-item list so callers can always enumerate. A value
            // that is neither a tag nor a tag collection, including null, yields null rather than
            // an empty sequence.
            if (res is XmlDataModel.Tag)
                resCollection = new List<XmlDataModel.Tag> {(XmlDataModel.Tag) res};
            return resCollection;
        }
    }

    /// <summary>
    /// Describe a XML tag.
    /// </summary>
    public class TagInfo
    {
        /// <summary>
        /// Name of the XML tag.
        /// </summary>
        public string Name;

        /// <summary>
        /// Type of the class associated to this tag.
        /// </summary>
        public Type Type;

        /// <summary>
        /// Property corresponding to the name attribute
        /// </summary>
        public PropertyInfo PropString;

        /// <summary>
        /// Property corresponding to the content (default value for undefined tags).
        /// </summary>
        public PropertyInfo PropContent;

        /// <summary>
        /// Property which will hold the other content.
        /// </summary>
        public PropertyInfo PropertyDefault;

        /// <summary>
        /// Attribute corresponding to the class. 
        /// </summary>
        public XmlTagAttribute TagAttribute;

        /// <summary>
        /// Information for attributes. The dictionary use the name of the attribute as key.
        /// </summary>
        public Dictionary<string, AttributeInfo> Attributes;

        /// <summary>
        /// Property associated with a link to the parent tag.
        /// </summary>
        public PropertyInfo ParentProp;

        /// <summary>
        /// Children informations.
        /// </summary>
        public Dictionary<Type, ChildrenInfo> ChildrenInfos;

        /// <summary>
        /// Children of children informations.
        /// </summary>
        public Dictionary<Type, Dictionary<string, ChildrenInfo>> ChildrenChildrenInfos;

        /// <summary>
        /// Definition of the possible children per type.
        /// </summary>
        public Dictionary<string, TagInfo> ChildrenPropStrings;

        /// <summary>
        /// Possible parent tags.
        /// </summary>
        public List<TagInfo> Parents;

        /// <summary>
        /// Possible data model parents.
        /// </summary>
        public List<TagInfo> DataModelParents;

        /// <summary>
        /// List of children to ignore.
        /// </summary>
        public List<string> IgnoreChildren;

        /// <summary>
        /// Description of the tag.
        /// </summary>
        public string Description;

        /// <summary>
        /// Initialize a list of children types (fix issues with collections)
        /// </summary>
        /// <param name="obj">Object holding the list property</param>
        /// <param name="childrenInfo">Info of the list property</param>
        private static void InitPropertyInfoList(XmlDataModel.Tag obj, ChildrenInfo childrenInfo)
        {
            // If it is a collection, maybe it is not initialized
            if (childrenInfo.PropertyIsACollection)
            {
                var prop = childrenInfo.Prop;

                // Only collection properties are filled in; single-tag children stay null until
                // set.
                var listObj = prop.GetValue(obj, null);
                // If it is not initialized, construct a new instance and set it.
                if (listObj == null)
                {
                    // The list type needs a public parameterless constructor; without one
                    // GetConstructor returns null and the Invoke below throws.
                    var ctor = prop.PropertyType.GetConstructor(new Type[0]);
                    // An existing list is left untouched, so running this twice never discards
                    // children already added.
                    childrenInfo.Prop.SetValue(obj, ctor.Invoke(null), null);
                }
            }
        }

        /// <summary>
        /// Create a new tag corresponding to this information.
        /// </summary>
        /// <returns>New instance of the class.</returns>
        public XmlDataModel.Tag CreateTag()
        {
            // The tag class must expose a public parameterless constructor, otherwise ctor is null
            // and creation fails.
            var ctor = Type.GetConstructor(new Type[0]);
            
            // Construct a new instance of the tag.
            var newobjInstance = ctor.Invoke(new Object[0]);
            var t = (XmlDataModel.Tag)newobjInstance;

            // Set the Tag meta data
            t.TagName = Name;
            // Metadata is set before the child lists and defaults so the new tag already knows its
            // TagInfo while it is being filled in.
            t.Attribute = TagAttribute;
            t.TagInfo = this;

            // Initialize child lists 
            foreach (var childrenInfo in ChildrenInfos)
            {
                InitPropertyInfoList(t, childrenInfo.Value);
            }
            // ChildrenChildrenInfos is optional and may be null, unlike ChildrenInfos and
            // Attributes, which are enumerated without a check.
            if (ChildrenChildrenInfos != null)
            {
                foreach (var childrenChildrenDict in ChildrenChildrenInfos)
                {
                    foreach (var childrenInfo in childrenChildrenDict.Value)
                    {
                        InitPropertyInfoList(t, childrenInfo.Value);
                    }
                }
            }

            // Fill attributes with the default value.
            foreach (var attr in Attributes)
            {
                var att = attr.Value;
                var attrib = att.Attribute;
                var prop = att.Prop;
                // Every attribute is overwritten with its declared default, even when the
                // constructor already set a value. For example, Component's constructor sets
                // Visible to true and the "visible" default of true is written again here; an
                // attribute without a default gets the attribute's DefaultValue as it stands,
                // which must be assignable to the property type.
                prop.SetValue(t, attrib.DefaultValue, null);
            }
            
            return t;
        }
    }

    
}
