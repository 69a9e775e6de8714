/*
 * Builds a typed object graph from an XML document by walking it depth-first with an
 * XPathNavigator instead of recursion. A list of TreeNode entries, one per depth, holds the path
 * of open elements with their tag info, created object and child counts. Each element is matched
 * to a TagInfo, turned into a Tag object, linked to its parent (and sometimes its grandparent),
 * and given its attribute values. Text nodes fill content, string or default-dictionary
 * properties. Once a node's subtree is finished, its child counts are checked against the declared
 * occurrence rules. Any error is rethrown with the navigator's line and position when available.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core.Xml
{
    /// <summary>
    /// Class responsible for reading a Xml document
    /// </summary>
    public static class XmlReaders
    {
        /// <summary>
        /// Current treenode, associated with his name, the Tag, the TagInfo, and the occurence of children element associated with their info
        /// </summary>
        private class TreeNode
        {
            /// <summary>
            /// Name of the tag associated to the node
            /// </summary>
            public string Name;

            /// <summary>
            /// Tag associated to the node
            /// </summary>
            public Tag Tag;

            /// <summary>
            /// TagInfo associated to the node
            /// </summary>
            public TagInfo TagInfo;

            /// <summary>
            /// Children Occurences as ChildrenInfo as key and occurence as value
            /// </summary>
            public Dictionary<ChildrenInfo, int> ChildrenOccurence;
        }

        /// <summary>
        /// Read a xml provided by a string
        /// </summary>
        /// <typeparam name="T">Type of the root element</typeparam>
        /// <param name="content">Content of the xml</param>
        /// <returns>All the information found in the specified content</returns>
        public static T ReadXml<T>(string content) where T : Tag
        {
            // The string is parsed once into an XPathDocument, and the reader is disposed after
            // the shared XPathDocument overload returns.
            using (var reader = new StringReader(content))
            {
                var document = new XPathDocument(reader);
                return ReadXml<T>(document);
            }
        }

        /// <summary>
        /// Read a xml provided by a file
        /// </summary>
        /// <typeparam name="T">Type of the root element</typeparam>
        /// <param name="file">File to be read</param>
        /// <returns>All the information found in the specified file</returns>
        public static T ReadXml<T>(FileInfo file) where T : Tag
        {
            // XPathDocument loads the file from its full path.
            var document = new XPathDocument(file.FullName);
            return ReadXml<T>(document);
        }

        /// <summary>
        /// Create the object and fill recursively using the XPath document provided
        /// </summary>
        /// <param name="document">Document to be read</param>
        /// <typeparam name="T">Type of the root element</typeparam>
        /// <returns>All the information found in the specified Xml document</returns>
        public static T ReadXml<T>(XPathDocument document) where T : Tag
        {
            // Index i holds the node at depth i on the current path. Entries deeper than the
            // current depth can be left over from an earlier subtree until they are replaced or
            // checked at the end.
            var tree = new List<TreeNode>();
            var navigator = document.CreateNavigator();
            // Moves from the document root node onto its first child, expected to be the root
            // element, which is handled at depth 0.
            navigator.MoveToFirstChild(); //got the xml element

            // Depth counts element levels below the root element, except that elements skipped
            // through IgnoreChildren do not add a level.
            int depth = 0;
            bool continueLoop = true;

            try
            {
                while (continueLoop)
                {
                    // An element named in its parent's IgnoreChildren is transparent. Here depth
                    // is lowered, and the HasChildren step below raises it again, so its children
                    // land at the same depth and are matched as children of the ignoring parent.
                    // If the ignored element is at depth 2, its children are also handled at depth
                    // 2, under tree[1].
                    if (depth > 0 && navigator.NodeType == XPathNodeType.Element && IgnoreThatChild(tree, depth - 1, navigator))
                    {
                        if (navigator.HasChildren)
                            depth--;
                    }

                    //3 cases 
                    //Case 1 : We are at the beginning of an element
                    //=> we gonna store some node informations, and gonna create an Object using this information

                    else if (navigator.NodeType == XPathNodeType.Element)
                    {
                        // A new depth gets a new entry. Otherwise the old entry's subtree is
                        // finished, so its child counts are checked before it is overwritten.
                        if (tree.Count < depth + 1)
                            tree.Add(new TreeNode());
                        else
                        {
                            CheckChildrenOccurence(tree[depth]);
                            tree[depth] = new TreeNode();
                        }

                        // Names are lowered with the invariant culture so lookups do not depend on
                        // the current culture.
                        string currentElementName = navigator.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                        tree[depth].Name = currentElementName;

                        TagInfo tagInfoOfRoot = null;
                        // For the root, the element name is not used if exactly one TagInfo is
                        // registered for T. Otherwise the root is resolved by name with an empty
                        // parent list.
                        if (depth == 0)
                        {
                            var taginfos = TagsInfos.GetTagsWithType(typeof(T));
                            if (taginfos != null && taginfos.Count() == 1)
                                tagInfoOfRoot = taginfos.FirstOrDefault();
                        }

                        // The resolved TagInfo may be null when FindTag allows an unknown element
                        // under a parent with a default property. Such an element keeps no TagInfo
                        // and no object.
                        TagInfo tag = tagInfoOfRoot ?? FindTag(currentElementName, tree, depth);

                        if (tag != null)
                        {
                            tree[depth].TagInfo = tag;
                            // A TagInfo with PropString yields no object. Its text is later
                            // written into a string property of the enclosing object by
                            // FillContent.
                            Tag obj = CreateTagObject(tag);

                            if (obj != null)
                            {
                                tree[depth].Tag = obj;
                                tree[depth].ChildrenOccurence = InitChildrenOccurenceDictionary(tag);
                                obj.Xml = navigator.OuterXml;

                                // The new object is registered in every ancestor under each type
                                // from its TagInfo type up to, but not including, Tag. For a type
                                // C deriving from B deriving from Tag, at depth 2 both tree[0] and
                                // tree[1] get it in their C and B lists.
                                for (int i = 0; i < depth; i++)
                                {
                                    var innerParentObject = tree[i].Tag;

                                    for (var type = tag.Type; type != typeof(Tag); type = type.BaseType)
                                    {
                                        if (!innerParentObject.InitialisedTagsObjects.ContainsKey(type))
                                            innerParentObject.InitialisedTagsObjects.Add(type, new List<Tag>());

                                        innerParentObject.InitialisedTagsObjects[type].Add(obj);
                                    }
                                }

                                // The parent object is written into the child's back-reference
                                // property when the TagInfo defines one.
                                if (tag.ParentProp != null && depth > 0)
                                    tag.ParentProp.SetValue(obj, tree[depth - 1].Tag, null);

                                // This links the object into its parent's children and increments
                                // the parent's occurrence count.
                                if (depth > 0)
                                    FillParentChildren(tree, depth);

                                // Attributes are read after linking. FillAttributes moves the
                                // navigator back to the element so the traversal below continues
                                // from it.
                                FillAttributes(navigator, tag, obj);
                            }
                        }
                    }

                    //Case 2 : We are at the content of an element
                    //=> we gonna fill Content property

                    else if (navigator.NodeType == XPathNodeType.Text)
                        FillContent(navigator.Value, tree, depth);

                    //Traverse all xml node, following children, and if there is no more, following sibling and if there is no more following parents siblings

                    if (navigator.HasChildren)
                    {
                        // The traversal order is first child, then next sibling, then climbing to
                        // the nearest ancestor that has a next sibling. Attributes are not
                        // children, so they are not visited here.
                        navigator.MoveToFirstChild();
                        depth++;
                    }
                    else if (!navigator.MoveToNext()) //End of an element.
                    {
                        // Stays false if the climb reaches the document root without finding
                        // another sibling, which ends the main loop.
                        var noNodeMore = false;
                        while (navigator.MoveToParent())
                        {
                            // Climbing out of an ignored element does not lower depth, because
                            // entering its children did not raise it.
                            if (depth > 0 && !IgnoreThatChild(tree, depth - 1, navigator))
                                depth--;
                            if (navigator.MoveToNext())
                            {
                                noNodeMore = true;
                                break;
                            }
                        }
                        if (!noNodeMore)
                            continueLoop = false;
                    }
                }

                // Nodes still in the list were never replaced, so their child counts are checked
                // here. This includes stale deeper entries from earlier subtrees.
                foreach (var treeNode in tree)
                    CheckChildrenOccurence(treeNode);

                // The root object at depth 0 is cast to the requested type.
                return (T)tree[0].Tag;
            }
            catch (Exception e)
            {
                // Every failure, including occurrence and attribute errors, is wrapped so the
                // message reports where the navigator stopped.
                string toThrow = "Error while reading xml";
                var info = navigator as IXmlLineInfo;
                if (info != null)
                    toThrow += " at line " + info.LineNumber + " , position " + info.LinePosition + "";
                toThrow += " : " + e.Message;
                throw new Exception(toThrow, e);
            }
        }

        private static TagInfo FindTag(string name, IList<TreeNode> tree, int depth)
        {
            // An unresolved element is tolerated only when the parent entry has a TagInfo with a
            // PropertyDefault.
            var nonNullParent = depth > 0 && tree[depth - 1].TagInfo != null;
            var inTreeParentTag = nonNullParent && tree[depth - 1].TagInfo.PropertyDefault != null;

            try
            {
                // Only the TagInfos of the ancestors at depths 0 to depth-1 are passed, so stale
                // deeper entries do not affect the lookup.
                var treeParent = tree.Select(tn => tn.TagInfo).ToList().GetRange(0, depth);

                var tagInfo = TagsInfos.GetTagWithNameAndParent(name, treeParent);
                return tagInfo;
            }
            catch (Exception e)
            {
                // Returning null leaves the element without TagInfo, so its text goes to the
                // parent's default dictionary in FillContent.
                if (inTreeParentTag)
                    return null;

                throw e;
            }

        }

        private static Tag CreateTagObject(TagInfo tagInfo)
        {
            Tag currentObject = null;

            // Only tags without a PropString are turned into objects. Otherwise null is returned.
            if (tagInfo.PropString == null)
            {
                currentObject = tagInfo.CreateTag();
            }

            return currentObject;
        }

        private static Dictionary<ChildrenInfo, int> InitChildrenOccurenceDictionary(TagInfo currentElementTag)
        {
            // Each declared child slot starts at zero. FillParentChildren increments it and
            // CheckChildrenOccurence checks it.
            return currentElementTag.ChildrenInfos
                                    .ToDictionary(info => info.Value,
                                                  info => 0);
        }

        private static void CheckChildrenOccurence(TreeNode treeNode)
        {
            // Entries with no created object have no counts to check.
            if (treeNode.ChildrenOccurence == null)
                return;

            // Every rule is checked, but only the last message found is thrown.
            string exceptedResult = null;

            var myTag = treeNode.TagInfo;
            foreach (var pair in treeNode.ChildrenOccurence)
            {
                var info = pair.Key; //The childInfo
                var occurence = pair.Value; //The number of occurence of tags for this childInfo
                var atr = info.Attribute;
                var type = info.Type;

                // Collection slots use the MinOccurence and MaxOccurence bounds, and a
                // MaxOccurence of -1 means no upper limit. With min 1 and max 3, counts of 0 and 4
                // both fail.
                if (info.PropertyIsACollection)
                {
                    if (occurence < atr.MinOccurence)
                    {
                        var atrTagOfChild = (XmlTagAttribute)type.GetCustomAttributes(typeof(XmlTagAttribute), true)[0];
                        exceptedResult = string.Format("There are not enought occurence : {0} occurence of '{1}' and '{2}' need at least {3} occurence of '{1}'.", occurence, atrTagOfChild.Name, myTag.Name, atr.MinOccurence);
                    }
                    else if (atr.MaxOccurence != -1 && occurence > atr.MaxOccurence)
                    {
                        var atrTagOfChild = (XmlTagAttribute)type.GetCustomAttributes(typeof(XmlTagAttribute), true)[0];
                        exceptedResult = string.Format("There are too much occurence : {0} occurence of '{1}' and '{2}' doesn't need more than {3} occurence of '{1}'.", occurence, atrTagOfChild.Name, myTag.Name, atr.MaxOccurence);
                    }
                }
                else
                {
                    // A single-valued slot fails when it is mandatory and missing, or when it
                    // appears twice or more.
                    if (atr.Mandatory && occurence == 0)
                    {
                        var atrTagOfChild = (XmlTagAttribute)type.GetCustomAttributes(typeof(XmlTagAttribute), true)[0];
                        exceptedResult = string.Format("The property '{0}' in '{1}' is mandatory and so must be defined", atrTagOfChild.Name, myTag.Name);
                    }
                    else if (occurence > 1)
                    {
                        var atrTagOfChild = (XmlTagAttribute)type.GetCustomAttributes(typeof(XmlTagAttribute), true)[0];
                        exceptedResult = string.Format("The property '{0}' in '{1}' can only be defined once", atrTagOfChild.Name, myTag.Name);
                    }
                }
            }

            if (exceptedResult != null)
                throw new Exception(exceptedResult);
        }

        private static void FillParentChildren(List<TreeNode> tree, int depth)
        {
            if (depth == 0) //if there are children, there is a parents
                return;

            var currentElementTreeNode = tree[depth];
            var parentElementTreeNode = tree[depth - 1];

            var currentObject = currentElementTreeNode.Tag;
            var currentObjectType = currentObject.GetType();


            // The first declared slot whose type accepts the child's runtime type is used, so when
            // several slots could match, their order in ChildrenInfos decides.
            var childrenInfo = parentElementTreeNode.TagInfo.ChildrenInfos
                                    .Where(e => e.Value.Type.IsAssignableFrom(currentObjectType))
                                    .Select(s => s.Value)
                                    .FirstOrDefault();

            if (childrenInfo == null)
                throw new Exception(string.Format("The property for the type '{0}' on the tag '{1}' for parent '{2}' got a type which doesn't correspond with the type of the children attribute", currentObjectType.Name, currentElementTreeNode.Name, parentElementTreeNode.Name));

            // The parent always receives the child. The true flag is passed here and false for the
            // grandparent below.
            tree[depth - 1].Tag.AddChild(currentObject, childrenInfo, true);

            if (depth > 1) //If the depth is more than 1, we also have to check in the Grandparent for a particular property to set
            {
                var grandParent = tree[depth - 2];

                if (grandParent.TagInfo.ChildrenChildrenInfos != null)
                {
                    Dictionary<string, ChildrenInfo> children;

                    // The grandparent may declare slots for grandchildren, keyed first by the
                    // parent's type and then by the lowered element name.
                    var gotAGrandParent = grandParent.TagInfo.ChildrenChildrenInfos.TryGetValue(parentElementTreeNode.TagInfo.Type, out children);

                    if (gotAGrandParent && children.ContainsKey(currentElementTreeNode.Name))
                    {
                        var grandParentInfo = children[currentElementTreeNode.Name];
                        tree[depth - 2].Tag.AddChild(currentObject, grandParentInfo, false);
                        // Records which grandparent property the object was also assigned to.
                        currentObject.RealParentPropertyName = grandParentInfo.Prop.Name;
                    }
                }
            }

            // Only the parent's slot count is incremented, not a grandparent slot.
            var childInfoOccurence = parentElementTreeNode.ChildrenOccurence;
            childInfoOccurence[childrenInfo]++;
        }

        /// <summary>
        /// Fill all the attributes given by the navigator
        /// </summary>
        /// <param name="navigator">The navigator with attributes on it, positioned on the element to get informations from</param>
        /// <param name="tag">The tagInfo associated to the current element</param>
        /// <param name="obj">The object to fill</param>
        private static void FillAttributes(XPathNavigator navigator, TagInfo tag, Tag obj)
        {
            // Tracks which known attributes were seen, both to reject repeats and to find missing
            // mandatory ones.
            var givenAttributes = new List<AttributeInfo>(tag.Attributes.Count);
            if (navigator.MoveToFirstAttribute())
            {
                do
                {
                    string name = navigator.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                    if (tag.Attributes.ContainsKey(name))
                    {
                        var atrInfo = tag.Attributes[name];
                        // XML itself forbids repeated attribute names, so a repeat here comes from
                        // names that differ only in case, such as "Id" and "id", after lowering.
                        if (givenAttributes.Contains(atrInfo)) //if we are already here, the attribute is set twice => error
                            throw new Exception(string.Format("The attribute '{0}' is already defined for the tag '{1}'", atrInfo.Attribute.Name, tag.Name));

                        var atr = atrInfo.Attribute as XmlAttributeAttribute;
                        var prop = atrInfo.Prop;
                        var value = navigator.Value;

                        atr.SetAssociedPropertyValue(obj, prop, value);

                        givenAttributes.Add(atrInfo);
                    }
                    else if (tag.PropertyDefault != null)
                    {
                        AddToDefault(tag, obj, name, navigator.Value);
                    }
                    else
                    {
                        // Unknown attributes with a prefix, such as "xsi:type", are ignored
                        // instead of rejected.
                        if (!name.Contains(":"))
                            throw new Exception(string.Format("Unknown attribute : '{0}' for tag '{1}'", name, tag.Name));
                    }
                }
                while (navigator.MoveToNextAttribute());

                // Returns from the last attribute to the owning element.
                navigator.MoveToParent();
            }

            // Lists the properties that were actually given in the XML, not ones left at their
            // default.
            obj.AttributePropertySet = new List<PropertyInfo>();

            foreach (var pair in tag.Attributes)
            {
                var atrInfo = pair.Value;
                var atr = atrInfo.Attribute;
                if (givenAttributes.Contains(atrInfo))
                    obj.AttributePropertySet.Add(atrInfo.Prop);
                else if (atr.Mandatory)
                    throw new Exception(string.Format("Attribute '{0}' for '{1}' is mandatory and not defined", atrInfo.Name, tag.Name));
            }
        }


        private static void FillPropContent(TreeNode treeNode, string value)
        {
            // Text is appended to any string already present, so text split around child elements
            // is concatenated.
            var currentValue = treeNode.TagInfo.PropContent.GetValue(treeNode.Tag, null);
            if (currentValue is string)
                value = (string)currentValue + value;

            treeNode.TagInfo.PropContent.SetValue(treeNode.Tag, value, null);
        }

        private static void FillContent(string readerValue, List<TreeNode> tree, int depth)
        {
            // Text nodes sit one level below their element, so tree[depth-1] is the element that
            // owns the text.
            var parent = tree[depth - 1];
            var name = parent.Name;
            var tagInfo = parent.TagInfo;
            var tag = parent.Tag;

            if (tree.Count() >= depth && tagInfo != null && tag != null && tagInfo.PropContent != null)
            {
                FillPropContent(parent, readerValue);
            }
            else if (depth > 1)
            {
                // When the owning element has no content property, its own TagInfo decides where
                // the text goes, and the grandparent entry holds the enclosing object.
                var grandParent = tree[depth - 2];
                var myParent = grandParent.Tag;
                var myParentTagInfo = grandParent.TagInfo;

                // A PropString element sets a string on the enclosing object only while that
                // string is null or empty. A second non-empty value raises an error.
                if (tagInfo != null && tagInfo.PropString != null)
                {
                    var currentValue = tagInfo.PropString.GetValue(myParent, null);
                    var s = currentValue as string;

                    if (string.IsNullOrEmpty(s))
                        tagInfo.PropString.SetValue(myParent, readerValue, null);
                    else
                        throw new Exception(string.Format("'{0}' in '{1}' can only be defined once", tagInfo.Name, myParentTagInfo.Name));
                }
                else if (myParentTagInfo != null && myParentTagInfo.PropertyDefault != null)
                {
                    // WARNING : Do not use name.ToLower() : it is the current culture
                    AddToDefault(myParentTagInfo, myParent, name.ToLower(System.Globalization.CultureInfo.InvariantCulture), readerValue);
                }
            }
        }

        private static bool IgnoreThatChild(IList<TreeNode> tree, int depth, XPathNavigator navigator)
        {
            // The raw navigator name is compared, not the lowered one, so IgnoreChildren entries
            // must match the element's case exactly.
            var prevNode = tree[depth];
            return (navigator.NodeType == XPathNodeType.Element && prevNode.TagInfo != null && prevNode.TagInfo.IgnoreChildren != null && prevNode.TagInfo.IgnoreChildren.Contains(navigator.Name));
        }

        private static void AddToDefault(TagInfo tagInfo, object obj, string key, string value)
        {
            // The default property must be exactly Dictionary<string, string>, and subclasses are
            // rejected.
            if (tagInfo.PropertyDefault.PropertyType != (typeof(Dictionary<string, string>)))
                throw new Exception(string.Format("Default property '{0}' isn't a Dictionary<string,string> for tag '{1}'",
                                                   tagInfo.PropertyDefault.Name, tagInfo.Name));

            // The dictionary is created and assigned on first use.
            var currentDictionary = (Dictionary<string, string>)tagInfo.PropertyDefault.GetValue(obj, null);
            if (currentDictionary == null)
            {
                currentDictionary = new Dictionary<string, string>();
                tagInfo.PropertyDefault.SetValue(obj, currentDictionary, null);
            }

            // Dictionary.Add throws on a duplicate key, so the same unknown attribute or element
            // name under one object fails on its second appearance.
            currentDictionary.Add(key, value);
        }
    }
}
