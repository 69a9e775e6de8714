/*
 * Tag is the base for nodes of an XML data model, where each node can hang under a direct
 * XmlParent and also under an IndirectParent further up. AddChild stores a child in a parent
 * property described by a ChildrenInfo through reflection, then spreads an index of which parent
 * property holds which type (ParentPropertiesInfosByType) up through both parent chains.
 * AddToTagAsChildren checks single-valued slots on both parents before calling AddChild, and
 * RemoveFromDataModel takes the tag out of those same properties. The remaining methods search
 * ancestors, pick a description, find a position in the parent collection and copy the tag through
 * an XML round trip.
 */
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Interfaces.System;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.ACT.Core.XmlDataModel
{
    public class Tag
    {
        public string TagName { get; set; }
        public XmlTagAttribute Attribute { get; set; }
        public TagInfo TagInfo { get; set; }
        /// <summary>
        /// XmlParent is the tag whose property holds this one directly, and IndirectParent is an
        /// ancestor that also holds it. AddChild sets one or the other depending on its directChild
        /// flag.
        /// </summary>
        public Tag XmlParent { get; set; }
        public Tag IndirectParent { get; set; }

        /// <summary>
        /// The XML of the object.
        /// </summary>
        public string Xml { get; set; }


        /// <summary>
        /// All the properties for all the attributes (which type is XmlAttributeAttribute which can be defined by user) on this Tag
        /// </summary>
        public List<PropertyInfo> AttributePropertySet { get; set; }

        /// <summary>
        /// The name of the property which stored this Tag object in its XmlParent collection.
        /// </summary>
        public string ParentChildrenPropertyName { get; set; }
        /// <summary>
        /// The name of the property which stored this object in its XmlParent
        /// </summary>
        public string ParentChildPropertyName { get; set; }
        /// <summary>
        /// The name of the property which stored this object in its IndirectParent
        /// </summary>
        public string RealParentPropertyName { get; set; }

        /// <summary>
        /// All the objects initialised in all collections for this instance.
        /// </summary>
        public Dictionary<Type, List<Tag>> InitialisedTagsObjects { get; set; }

        /// <summary>
        /// The XmlParent property name for each type of object contained in the hierarchy XmlParent.
        /// </summary>
        public Dictionary<Type, Dictionary<Tag, List<PropertyInfo>>> ParentPropertiesInfosByType { get; private set; }

        /// <summary>
        /// Initialise a new instance of the Tag class.
        /// </summary>
        public Tag()
        {
            // Both maps are built per instance, and ParentPropertiesInfosByType can only be
            // assigned here because its setter is private.
            InitialisedTagsObjects = new Dictionary<Type, List<Tag>>();
            ParentPropertiesInfosByType = new Dictionary<Type, Dictionary<Tag, List<PropertyInfo>>>();

            IEnumerable<TagInfo> tagsInfos = TagsInfos.GetTagsWithType(GetType());
            // TagInfo is set only when exactly one TagInfo is registered for the runtime type.
            // With none or several, it stays null.
            if (tagsInfos != null && tagsInfos.Count() == 1)
            {
                TagInfo = tagsInfos.FirstOrDefault();
            }
        }

        /// <summary>
        /// Add a type to a specific parent for a property.
        /// </summary>
        /// <param name="childType">Type of the child.</param>
        /// <param name="childParent">It's parent</param>
        /// <param name="prop">Property which reference the child in the parent.</param>
        private void AddTypeToParentPropertyInfo(Type childType, Tag childParent, PropertyInfo prop)
        {
            // Registers the parent and property under the child's type and each base type up to,
            // but not including, Tag. A lookup by a base type then also finds derived children.
            // For C : B : Tag, entries go under C and under B. The Contains checks make repeated
            // calls add nothing.
            while (childType != typeof(Tag))
            {
                var propertiesInfos = ParentPropertiesInfosByType;
                if (!propertiesInfos.ContainsKey(childType))
                    propertiesInfos.Add(childType, new Dictionary<Tag, List<PropertyInfo>>());
                if (!propertiesInfos[childType].ContainsKey(childParent))
                    propertiesInfos[childType].Add(childParent, new List<PropertyInfo>());
                if (!propertiesInfos[childType][childParent].Contains(prop))
                    propertiesInfos[childType][childParent].Add(prop);

                childType = childType.BaseType;
            }
        }

        /// <summary>
        /// Update the ParentPropertiesInfosByType PropertyInfo with a new value.
        /// </summary>
        /// <param name="child">The new Tag added</param>
        /// <param name="childParent">The parent of the child</param>
        /// <param name="prop">Property used</param>
        private void UpdateParentPropertiesInfosByTypeWith(Tag child, Tag childParent, PropertyInfo prop)
        {
            var childType = child.GetType();
            AddTypeToParentPropertyInfo(childType, childParent, prop);

            // Merges the child's own index into this one, so tags below the child can be looked up
            // from here.
            var childPropsInfos = child.ParentPropertiesInfosByType;
            foreach (var keyValyePair in childPropsInfos)
            {
                foreach (var kvp in keyValyePair.Value)
                {
                    foreach (var propInfo in kvp.Value)
                    {
                        AddTypeToParentPropertyInfo(keyValyePair.Key, kvp.Key, propInfo);
                    }
                }
            }

            // Recurses through both parents so every ancestor's index gets the same entries.
            // Ancestors reached more than once gain nothing new because of the duplicate checks.
            if (XmlParent != null)
                XmlParent.UpdateParentPropertiesInfosByTypeWith(child, childParent, prop);
            if (IndirectParent != null)
                IndirectParent.UpdateParentPropertiesInfosByTypeWith(child, childParent, prop);

        }
        public void AddChild(Tag tag, int index = -1)
        {
            // The runtime type of the tag must be a key in this tag's ChildrenInfos. The child is
            // added as a direct child.
            AddChild(tag, TagInfo.ChildrenInfos[tag.GetType()], true, index);
        }

        /// <summary>
        /// Add a child of this object.
        /// </summary>
        internal void AddChild(Tag child, ChildrenInfo childrenInfo, bool directChild, int index = -1)
        {
            // A direct add sets the child's XmlParent, while an indirect add sets only its
            // IndirectParent.
            if (directChild)
                child.XmlParent = this;
            else
                child.IndirectParent = this;

            if (childrenInfo.PropertyIsACollection)
            {
                var collection = childrenInfo.GetChildrenForTag(this);
                var prop = childrenInfo.Prop;

                // An index of -1, or one greater than the count, appends. For a count of 3, index
                // 5 appends, while index 1 inserts at position 1. An index equal to the count goes
                // to Insert, which for a List also places the child last.
                if (index == -1 || index > collection.Count())
                {
                    // Add is looked up on the declared property type, so that type must expose an
                    // Add method.
                    var addMethod = prop.PropertyType.GetMethod("Add");
                    if (addMethod == null)
                        throw new Exception(string.Format("The property on type '{0}' in '{1}' have to have a 'Add' method to add new objects in it (List for example).", prop.PropertyType, TagName));

                    addMethod.Invoke(collection, new object[] { child });
                }
                else
                {
                    var insertMethod = prop.PropertyType.GetMethod("Insert");
                    insertMethod.Invoke(collection, new object[] { index, child });
                }
                child.ParentChildrenPropertyName = prop.Name;
            }
            else
            {
                // A single-valued slot is never overwritten: if it already holds a value, an
                // exception naming this tag is thrown.
                var test = childrenInfo.Prop.GetValue(this, null);
                if (test != null)
                    throw new Exception(string.Format("Tag '{0}' already have a value", TagName));

                childrenInfo.Prop.SetValue(this, child, null);
                child.ParentChildPropertyName = childrenInfo.Prop.Name;
            }

            // Records the child in this tag's index first, and then pushes the same entries to the
            // ancestors.
            UpdateParentPropertiesInfosByTypeWith(child, this, childrenInfo.Prop);
            if (XmlParent != null)
                XmlParent.UpdateParentPropertiesInfosByTypeWith(child, this, childrenInfo.Prop);
            if (IndirectParent != null)
                IndirectParent.UpdateParentPropertiesInfosByTypeWith(child, this, childrenInfo.Prop);

        }

        /// <summary>
        /// Only takes the object out of the property. The child's parent links and the
        /// ParentPropertiesInfosByType entries are left as they are.
        /// </summary>
        private void RemoveChild(Tag obj, ChildrenInfo childrenInfo)
        {
            if (childrenInfo.PropertyIsACollection)
            {
                var collection = childrenInfo.Prop.GetValue(this, null);
                var removeMethod = childrenInfo.Prop.PropertyType.GetMethod("Remove");
                removeMethod.Invoke(collection, new object[] { obj });
            }
            else
            {
                childrenInfo.Prop.SetValue(this, null, null);
            }
        }

        public void RemoveFromDataModel()
        {
            // A tag with no XmlParent is left unchanged, even when it has an IndirectParent.
            if (XmlParent == null) return;

            // Direct parent
            if (XmlParent != null && XmlParent.TagInfo.ChildrenInfos.ContainsKey(this.GetType()))
            {
                var ci = XmlParent.TagInfo.ChildrenInfos[this.GetType()];
                XmlParent.RemoveChild(this, ci);
            }

            //Indirect parent
            if (IndirectParent != null && IndirectParent.TagInfo.ChildrenChildrenInfos != null &&
                IndirectParent.TagInfo.ChildrenChildrenInfos.ContainsKey(XmlParent.GetType()) &&
                IndirectParent.TagInfo.ChildrenChildrenInfos[XmlParent.GetType()].ContainsKey(TagName))
            {
                //Use an indirect parent
                var realCI = IndirectParent.TagInfo.ChildrenChildrenInfos[XmlParent.GetType()][TagName];
                // The indirect slot is found by the XmlParent's type and then by this tag's
                // TagName, the same keys AddToTagAsChildren uses.
                IndirectParent.RemoveChild(this, realCI);
            }
        }

        public override string ToString()
        {
            // Reads a Name property through reflection if the runtime type has one, giving text
            // such as "Layout: main". Without one, only TagName is returned.
            var nameProp = this.GetType().GetProperty("Name");
            if (nameProp != null)
                return string.Format("{0}: {1}", TagName, nameProp.GetValue(this, null));
            else
                return TagName;
        }

        /// <summary>
        /// Returns the first ancester of the requested type.
        /// </summary>
        public T GetParentOfType<T>(bool canBeThis = false) where T : Tag
        {
            // Breadth-first walk: each visited tag adds its XmlParent and then its IndirectParent
            // to the list. When canBeThis is false, the i == 0 clause forces one step, so this tag
            // itself is skipped. Example: this, then P (not T), then Q (T) gives the list [this,
            // P, Q], and Q is returned at i = 2. Null is returned once the list runs out.
            var iterators = new List<Tag> { this };
            int i = 0;

            while (!canBeThis && i == 0 || (i < iterators.Count && !(iterators[i] is T)))
            {
                var workObj = iterators[i];
                if (workObj.XmlParent != null)
                {
                    iterators.Add(iterators[i].XmlParent);
                }
                if (workObj.IndirectParent != null)
                {
                    iterators.Add(iterators[i].IndirectParent);
                }

                i++;
            }

            if (i >= iterators.Count)
                return null;

            return iterators[i] as T;
        }

        public string GetDescription()
        {
            string res = Attribute.Description;
            // Without a direct parent that declares this type, the attribute's description is
            // returned and the indirect parent is not consulted.
            if (XmlParent == null || !XmlParent.TagInfo.ChildrenInfos.ContainsKey(this.GetType()))
                return res;

            var ci = XmlParent.TagInfo.ChildrenInfos[this.GetType()];
            // Priority runs from the direct parent's ChildrenInfo description, to the indirect
            // parent's, to the XmlTag attribute's.
            if (!string.IsNullOrEmpty(ci.Description))
            {
                return ci.Description;
            }

            //Check in indirect XmlParent
            if (IndirectParent != null && IndirectParent.TagInfo.ChildrenChildrenInfos != null && IndirectParent.TagInfo.ChildrenChildrenInfos.ContainsKey(XmlParent.GetType()) && IndirectParent.TagInfo.ChildrenChildrenInfos[XmlParent.GetType()].ContainsKey(TagName))
            {
                //Use an indirect XmlParent
                var realCI = IndirectParent.TagInfo.ChildrenChildrenInfos[XmlParent.GetType()][TagName];
                if (!string.IsNullOrEmpty(realCI.Description))
                {
                    return realCI.Description;
                }
            }

            return res;
        }

        public bool AddToTagAsChildren(Tag directParent, Tag indirectParent = null, int index = -1)
        {
            var directParentTagInfo = directParent.TagInfo;
            var thisType = this.GetType();
            // Throws if the direct parent declares no child slot for this exact type.
            if (!directParentTagInfo.ChildrenInfos.ContainsKey(thisType)) throw new Exception(string.Format("{0} can't contain child of type {1}", directParent.GetType().ToString(), thisType));

            var ci = directParentTagInfo.ChildrenInfos[thisType];
            ChildrenInfo realCI = null;
            // The direct parent's type, together with TagName, is the key into the indirect
            // parent's ChildrenChildrenInfos.
            var indirectParentType = directParent.GetType();

            if (indirectParent != null && indirectParent.TagInfo.ChildrenChildrenInfos != null && indirectParent.TagInfo.ChildrenChildrenInfos.ContainsKey(indirectParentType) && indirectParent.TagInfo.ChildrenChildrenInfos[indirectParentType].ContainsKey(TagName))
            {
                realCI = indirectParent.TagInfo.ChildrenChildrenInfos[indirectParentType][TagName];
            }

            object ciObj = null;
            // Only single-valued slots can block the add; collection properties always accept
            // another child.
            if (!ci.PropertyIsACollection)
            {
                ciObj = ci.Prop.GetValue(directParent, null);
            }

            // The indirect parent's slot is checked only when the direct slot is empty, so a
            // filled slot on either parent leaves ciObj set.
            if (ciObj == null && realCI != null && !realCI.PropertyIsACollection)
            {
                ciObj = realCI.Prop.GetValue(indirectParent, null);
            }

            // Returns false with nothing changed when either parent's single-valued slot is
            // already filled.
            if (ciObj != null) return false;

            directParent.AddChild(this, ci, true, index);

            if (realCI != null)
            {
                // The indirect add passes no index, so the child is appended there whatever index
                // was given for the direct parent.
                indirectParent.AddChild(this, realCI, false);
            }

            return true;
        }

        /// <summary>
        /// Returns an updated copy of this object as a Tag
        /// </summary>
        public Tag Copy()
        {
            // The copy is a separate object read back from the XML written for this tag's current
            // state.
            return XmlReaders.ReadXml<Tag>(GetUpdatedXml());
        }

        public T Copy<T>() where T : Tag
        {
            return XmlReaders.ReadXml<T>(GetUpdatedXml());
        }

        /// <summary>
        /// Get the updated XML of this object.
        /// </summary>
        public string GetUpdatedXml()
        {
            return XmlWriters.WriteXml(this);
        }

        public int GetIndexInParentCollection()
        {
            Type thisType = GetType();
            Tag parent = this.XmlParent;
            // Needs an XmlParent that declares this type, and a collection type exposing a
            // one-argument IndexOf.
            ChildrenInfo ci = parent.TagInfo.ChildrenInfos[GetType()];
            
            var proptype = ci.Prop.PropertyType;
            var methods = proptype.GetMethods();
            // Picks the IndexOf overload whose single parameter accepts this tag's runtime type,
            // for example IndexOf(Component) for a PanelComponent.
            var indexOf = methods.FirstOrDefault(mi => mi.Name == "IndexOf" && mi.GetParameters().Count() == 1  && mi.GetParameters()[0].ParameterType.IsAssignableFrom(thisType));
            var objects = ci.GetChildrenForTag(parent);

            return (int)indexOf.Invoke(objects, new object[] { this });
        }
    }
}
