/*
 * Builds, once per process, a registry of tag metadata for an XML data model. It reflects over
 * every type that carries XmlTagAttribute in the assembly holding XmlDataModel.Extension. The
 * static constructor hands each such type to InitTagsInfosWithTypeAndParent, which recurses
 * through the child properties, files each TagInfo under its lowercased name and under its type,
 * and links children to parents. A type that was already built is not rebuilt; it only gains the
 * new parent links. Lookups go by name or by type, and because one name can map to several
 * TagInfos, LimitateTagInfoWithParents narrows the candidates by the chain of ancestor TagInfos
 * until exactly one remains.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Linq;
using static Melmedex.ACT.Core.Attributes.AttributeExtensions;

using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.DocumentationExtractor;
using Assembly = System.Reflection.Assembly;

namespace Melmedex.ACT.Core.Xml
{
    public static class TagsInfos
    {
        #region multitons

        /// <summary>
        /// Each name maps to every TagInfo that uses it, because one tag name can come from several
        /// types, from property tags, or from one type reached under different parents. AddTagInfo
        /// and EndInitialisationOfCallbackTagInfo write these buckets, and GetTagsWithName and
        /// GetRealParentTagsInfo read them.
        /// </summary>
        private static readonly Dictionary<string, List<TagInfo>> _tags = new Dictionary<string, List<TagInfo>>(); // We use String as the key with name.ToLower() (because we need to use CultureInfo.InvariantCulture)

        /// <summary>
        /// Maps a type to the TagInfos built from its own XmlTagAttributes. The key is added with
        /// an empty list before the type is built, so a type met again during its own recursion
        /// finds itself already registered. Property tags are never stored here.
        /// </summary>
        private static readonly Dictionary<Type, List<TagInfo>> _initialisedTagsInfos = new Dictionary<Type, List<TagInfo>>();

        #endregion

        #region static constructors

        static TagsInfos()
        {
            Assembly assemblyMelmedexCore = Assembly.GetAssembly(typeof(XmlDataModel.Extension));

            // The lookup passes inherit = true, so a type that only inherits XmlTagAttribute from
            // a base class is picked up too.
            Type[] typesWithTagAttribute = assemblyMelmedexCore.GetTypes().Where(t => t.GetCustomAttributes(typeof(Melmedex.ACT.Core.Attributes.XmlTagAttribute), true ).Any()).ToArray();

            foreach (Type t in typesWithTagAttribute)
            {
                // A type first reached as a child has already been built with its parent by the
                // time its own call comes here. That call then returns the existing TagInfos and
                // adds no link, since no parent is passed.
                InitTagsInfosWithTypeAndParent(t);
            }
        }

        #endregion

        #region Read Methods

        public static IEnumerable<TagInfo> GetTagsWithName(string name)
        {
            // Lowercasing with the invariant culture gives the same key form used at registration,
            // so names match case-insensitively. An unknown name returns null, not an empty
            // sequence.
            name = name.ToLower(CultureInfo.InvariantCulture);

            return _tags.ContainsKey(name.ToLower(CultureInfo.InvariantCulture)) ? _tags[name] : null;
        }

        public static IEnumerable<TagInfo> GetTagsWithType(Type type)
        {
            // Returns null for a type never visited during initialisation. A type visited only as
            // a child, with no XmlTagAttribute of its own, yields an empty list.
            return _initialisedTagsInfos.ContainsKey(type) ? _initialisedTagsInfos[type] : null;
        }

        public static IEnumerable<TagInfo> GetTagsWithType<T>() where T : Tag
        {
            return GetTagsWithType(typeof(T));
        }

        #endregion Read Methods

        #region CreateTag
        public static Tag CreateTagOfType(Type t)
        {
            var infos = GetTagsWithType(t);
            // When a type declares several tag names, the first TagInfo registered for it decides
            // what is built, and TagInfo.CreateTag does the construction.
            return (infos == null) ? null : infos.FirstOrDefault().CreateTag();
        }

        public static T CreateTagOfType<T>() where T : Tag
        {
            // An unknown type gives null, which the cast to the reference type T lets through.
            return (T)CreateTagOfType(typeof(T));
        }
        #endregion CreateTag



        /// <summary>
        /// parentsTagsInfos is the ancestor chain with the direct parent last. For example, with
        /// parents [A, B], only candidates whose Parents contains B are kept, and then only those
        /// whose DataModelParents is null or contains A.
        /// </summary>
        public static TagInfo LimitateTagInfoWithParents(IEnumerable<TagInfo> candidates, IList<TagInfo> parentsTagsInfos)
        {
            // We prune the candidates with the list of parents (if parents is not empty). Else we verify that there is only one candidate.

            IEnumerable<TagInfo> candidatesPruned = candidates;

            if (parentsTagsInfos != null && parentsTagsInfos.Count > 0)
            {
                TagInfo parentTagInfo = parentsTagsInfos[parentsTagsInfos.Count - 1];

                candidatesPruned = candidates.Where(ti => ti.Parents.Contains(parentTagInfo));

                if (parentsTagsInfos.Count > 1)
                {
                    TagInfo grandParentTagInfo = parentsTagsInfos[parentsTagsInfos.Count - 2];

                    // The grandparent filter only bites on TagInfos that have data-model parents,
                    // which are the ones registered through a RealParent child property. ToList
                    // freezes this result, while the one-parent path stays lazy and is re-run by
                    // Any, Count and FirstOrDefault below.
                    candidatesPruned = candidatesPruned.Where(ti => ti.DataModelParents == null || ti.DataModelParents.Contains(grandParentTagInfo)).ToList();
                }
            }

            if (!candidatesPruned.Any())// Impossible normalement, si on commence par verifier que le nom est conforme puis qu'on remonte les parents
            {
                throw new Exception($"No TagInfo for the tagName : '{candidates.FirstOrDefault().Name}'");
            }

            // Exactly one survivor is required; several matches are an error rather than a choice.
            if (candidatesPruned.Count() > 1)
            {
                throw new Exception($"Multiple TagInfo for one tagName : '{candidates.FirstOrDefault().Name}'");
            }

            return candidatesPruned.FirstOrDefault();
        }

        /// <summary>
        /// Combines the name lookup with the narrowing by ancestors. An unknown name throws here
        /// instead of returning null.
        /// </summary>
        public static TagInfo GetTagWithNameAndParent(string name, IList<TagInfo> parentsTagsInfos)
        {
            var tagsWithName = GetTagsWithName(name);

            if (tagsWithName == null) throw new Exception($"No TagInfo for the tagName : '{name}'");

            return LimitateTagInfoWithParents(tagsWithName, parentsTagsInfos);
        }

        public static TagInfo GetTagInfoWithTypeAndParent(Type type, IList<TagInfo> parentsTagsInfos)
        {
            var tagsWithType = GetTagsWithType(type);

            // Same as the name path, but the candidates are the TagInfos built from the type's own
            // tag attributes.
            if (tagsWithType == null) throw new Exception($"No TagInfo for the tag type : '{type}'");

            return LimitateTagInfoWithParents(tagsWithType, parentsTagsInfos);
        }

        #region Initialisation

        /// <summary>
        /// We need to create a graphe of tags.
        /// We iterate recursively from Extension Type (via InitTagsInfosWithTypeAndParent).
        /// 
        /// For each '<seealso cref="XmlTagAttribute"/>' on the type : we create a '<seealso cref="TagInfo"/>' with the name and the tag attribute.
        /// We initialise the '<seealso cref="ChildrenInfo"/>' with the '<seealso cref="XmlTagAttribute"/>' attribute on the property getter. We init the Childrens (type and the number of parents).
        /// 
        /// On a type, the propertyGetter can have one or more '<seealso cref="XmlChildrenTagsAttribute"/>' or one or more '<seealso cref="XmlChildrenTagInfosProviderAttribute"/>' attributes.
        /// 
        /// '<seealso cref="XmlChildrenTagsAttribute"/>' are normal chidren-parent.
        /// '<seealso cref="XmlChildrenTagInfosProviderAttribute"/>' are special children that have more than one parent type.
        ///     A children which isn't declared with '<seealso cref="XmlChildrenTagsAttribute"/>' or '<seealso cref="XmlChildrenTagInfosProviderAttribute"/>' is considerated as a parent.
        ///     The parent is a '<seealso cref="TagInfo"/>' type (via '<seealso cref="RealParent"/>'.
        ///     A '<seealso cref="XmlChildrenTagInfosProviderAttribute"/>' can have more than one '<seealso cref="XmlChildrenTagInfosProviderAttribute.RealParent"/>' type. This result in multiple '<seealso cref="TagInfo"/>'.
        ///     
        /// Nodes hierarchie
        ///         Extension [Type A]
        ///             Icon[XmlTagAttribute('IconDefault')] [Type B]
        ///     
        ///             IconFile[XmlTagAttribute('IconFile')]
        ///                 IconSize [Type C]
        ///             
        ///             IconSize[XmlTagAttribute('IconSize')]
        ///                 IconFile [Type D]
        /// </summary>
        /// <param name="type"></param>
        private static List<TagInfo> InitTagsInfosWithTypeAndParent(Type type, TagInfo parent = null, TagInfo dataModelParent = null)
        {
            // If the type was already built under these tag names, this returns its TagInfos after
            // adding the new parent and data-model parent links. Otherwise it registers the type
            // with an empty list and returns null, so building goes on.
            List<TagInfo> checkIfAlreadyInitialisedTagInfos = CheckIfAlreadyInitialisedAndUptateParents(type, parent, dataModelParent);
            if (checkIfAlreadyInitialisedTagInfos != null) return checkIfAlreadyInitialisedTagInfos;// Ok, we aleady have init this type with the dataModelParent and parent.


            // Holds the TagInfos made from this type's own XmlTagAttributes. It is returned, and
            // the same list instance becomes Parents of the property tags built at the end.
            var tagsInfos = new List<TagInfo>();

            // On repere tous les attributs qui sont du type XmlTagAttribute. Il peut y en avoir plusieurs !.
            var attributesTag = (XmlTagAttribute[])type.GetCustomAttributes(typeof(XmlTagAttribute), true);
            // One TagInfo per XmlTagAttribute, so a type with two tag names yields two TagInfos,
            // each with its own attributes and children. When the second one walks the children,
            // they already exist and just gain it as a parent.
            foreach (var xmlTagAttribute in attributesTag)
            {
                string newKey = xmlTagAttribute.Name.ToLower(CultureInfo.InvariantCulture);

                var tagInfo = new TagInfo//On cree le premier TagInfo à partir des attributs du type
                {
                    Name = newKey,
                    Description = xmlTagAttribute.Description,
                    Type = type,
                    PropString = null,
                    PropContent = null,
                    TagAttribute = xmlTagAttribute,
                    Attributes = new Dictionary<string, AttributeInfo>(),
                    Parents = new List<TagInfo>(),
                    IgnoreChildren = new List<string>(),
                    ChildrenPropStrings = new Dictionary<string, TagInfo>()
                };

                if (parent != null) tagInfo.Parents.Add(parent);
                // DataModelParents stays null for a normal child, which LimitateTagInfoWithParents
                // treats as matching any grandparent.
                if (dataModelParent != null) tagInfo.DataModelParents = new List<TagInfo> { dataModelParent };

                // The TagInfo is registered by name and by type before the child properties are
                // walked. A child that refers back to this type, directly or through a cycle,
                // therefore finds this TagInfo and links to it instead of recursing without end.
                AddTagInfo(newKey, tagInfo);

                _initialisedTagsInfos[type].Add(tagInfo);
                tagsInfos.Add(tagInfo);



                //On repere les attributs Xml

                var ignoredChildren = (XmlIgnoreChildAttribute[])type.GetCustomAttributes(typeof(XmlIgnoreChildAttribute), true);
                foreach (XmlIgnoreChildAttribute xmlIgnoreChild in ignoredChildren)
                {
                    // Ignored child names are stored as written, not lowercased.
                    tagInfo.IgnoreChildren.Add(xmlIgnoreChild.ChildName);
                }

                foreach (PropertyInfo prop in type.GetProperties().Where(p => p.GetCustomAttributes(typeof(XmlAttributeAttribute), true).Any()))
                {

                    var attrs = (XmlAttributeAttribute[])prop.GetCustomAttributes(typeof(XmlAttributeAttribute), true);

                    foreach (var xmlAttr in attrs)
                    {
                        // Attribute names are lowercased like tag names. The description is the
                        // first summary from the property's extracted documentation, or an empty
                        // string when none is found.
                        string attrName = xmlAttr.Name.ToLower(CultureInfo.InvariantCulture);
                        var memberDocumentation = AssembliesDocumentation.GetDocumentation(prop);
                        var description = memberDocumentation != null ? memberDocumentation.Summaries.FirstOrDefault() : "";

                        var attributeInfo = new AttributeInfo()
                        {

                            Name = attrName,
                            Prop = prop,
                            Attribute = xmlAttr,
                            Description = description
                        };


                        // Two XmlAttributeAttribute names that differ only in case collide on one
                        // tag and throw. When building runs from the static constructor, that
                        // exception escapes it.
                        if (!tagInfo.Attributes.ContainsKey(attrName))
                        {
                            tagInfo.Attributes.Add(attrName, attributeInfo);
                        }
                        else
                        {
                            throw new Exception($"Attribute {attrName} already defined for type {type.Name}.");
                        }
                    }
                }


                var propsWithContent = type.GetProperties().Where(p => p.GetCustomAttributes(typeof(XmlContentAttribute), true).Any());
                // Only the first property marked XmlContentAttribute is used, in the order
                // GetProperties returns them. The same holds for XmlDefaultAttribute and
                // XmlParentPropertyInfoAttribute below.
                if(propsWithContent.Any())  tagInfo.PropContent = propsWithContent.FirstOrDefault();
                
                var propsWithDefault = type.GetProperties().Where(p => p.GetCustomAttributes(typeof(XmlDefaultAttribute), true).Any());
                if(propsWithDefault.Any())  tagInfo.PropertyDefault = propsWithDefault.FirstOrDefault();




                tagInfo.ParentProp = type.GetProperties().FirstOrDefault(p => p.GetCustomAttributes(typeof(XmlParentPropertyInfoAttribute), true).Any());//prop with XmlParentPropertyInfoAttribute


                //On repere les TypeChildren
                tagInfo.ChildrenInfos = new Dictionary<Type, ChildrenInfo>();
                // Each XmlChildrenTagsAttribute on a property becomes its own ChildrenInfo, and a
                // property may carry several.
                foreach (PropertyInfo prop in type.GetProperties().Where(p => p.GetCustomAttributes(typeof(XmlChildrenTagsAttribute), true).Any()))
                {
                    var childrenPropertiesAttributes = (XmlChildrenTagsAttribute[])prop.GetCustomAttributes(typeof(XmlChildrenTagsAttribute), true);

                    foreach (var childrenPropAttr in childrenPropertiesAttributes)
                    {
                        var memberDocumentation = AssembliesDocumentation.GetDocumentation(prop);
                        var description = memberDocumentation != null ? memberDocumentation.Summaries.FirstOrDefault() : "";

                        var childrenInfoToAdd = new ChildrenInfo()
                        {
                            Attribute = childrenPropAttr,
                            Prop= prop,
                            Description = description
                        };

                        // Writes the resolved child type and the collection flag straight into the
                        // ChildrenInfo fields through the out arguments.
                        GetChildType(childrenPropAttr, prop, out childrenInfoToAdd.Type, out childrenInfoToAdd.PropertyIsACollection);

                        if (childrenPropAttr.RealParent == null)// Cas 1 : children normal (la classe en cours est son parent)
                        {
                            // Recurses with this TagInfo as the parent. ChildrenInfos is keyed by
                            // child type, so two child properties of one tag that resolve to the
                            // same type make Add throw.
                            var ctis = InitTagsInfosWithTypeAndParent(childrenInfoToAdd.Type, tagInfo);
                            childrenInfoToAdd.TagInfos = ctis;
                            tagInfo.ChildrenInfos.Add(childrenInfoToAdd.Type, childrenInfoToAdd);
                        }
                        else // Cas 2 : Le children est en fait le parent des children de la classe en cours.
                        {
                            //Préparer un dictionnaire de ChildChildPropertiesInfo.RealParent(Type).Tag(string)->ChildrenInfos
                            AddChildrenWithRealParent(tagInfo, childrenPropAttr, prop, childrenInfoToAdd);

                            // Gets every TagInfo of the RealParent type, building that type first
                            // if needed. The child is then hung under each of them rather than
                            // under this tag, and this tag is recorded only as its data-model
                            // parent.
                            var realParentTagsInfo = GetRealParentTagsInfo(childrenInfoToAdd);

                            childrenInfoToAdd.TagInfos = new List<TagInfo>();

                            foreach (var realparent in realParentTagsInfo)
                            {
                                // Passing realparent as the parent and tagInfo as the data-model
                                // parent means LimitateTagInfoWithParents later picks this child
                                // only when the XML path has the real parent directly above it and
                                // this tag above that.
                                var ctis = InitTagsInfosWithTypeAndParent(childrenInfoToAdd.Type, realparent, tagInfo);

                                foreach (TagInfo cti in ctis)
                                {
                                    // Duplicates are skipped because, once the child type is
                                    // built, each further real parent returns the same TagInfos
                                    // again.
                                    if (!childrenInfoToAdd.TagInfos.Contains(cti)) childrenInfoToAdd.TagInfos.Add(cti);
                                }
                            }


                            XmlTagCallbackAttribute callbackAttr = childrenPropAttr as XmlTagCallbackAttribute;
                            // For a callback attribute, each child TagInfo is renamed to the
                            // callback's name. Its parent lists are replaced outright by the
                            // real-parent TagInfos and this tag, dropping links gathered during
                            // recursion.
                            if (callbackAttr != null)
                            {
                                foreach (var ci2 in childrenInfoToAdd.TagInfos) EndInitialisationOfCallbackTagInfo(ci2, callbackAttr, realParentTagsInfo, new List<TagInfo> { tagInfo });
                            }

                        }
                    }
                }
            }

            //On repere les prop tag
            foreach (PropertyInfo prop in type.GetProperties().Where(p => p.GetCustomAttributes(typeof(XmlTagAttribute), true).Any()))
            {
                // Property tags are built after all type tags, one per XmlTagAttribute on a
                // property, whether or not the type itself declared a tag.
                var attrs = (XmlTagAttribute[])prop.GetCustomAttributes(typeof(XmlTagAttribute), true);
                foreach (var xmlTagAttribute in attrs)
                {
                    string newKey = xmlTagAttribute.Name.ToLower(CultureInfo.InvariantCulture);
                    // A property tag's Type is the property's type, and PropString points back at
                    // the property. It gets no attributes, children or entry in
                    // _initialisedTagsInfos.
                    var tagInfo = new TagInfo
                    {
                        Name = newKey,
                        Type = prop.PropertyType,
                        PropString = prop,
                        TagAttribute = xmlTagAttribute,
                        Parents = tagsInfos
                    };

                    // Each of this type's TagInfos learns the property tag through
                    // ChildrenPropStrings.Add, so two property tags with the same lowercased name
                    // on one type throw.
                    foreach (TagInfo ti in tagsInfos) ti.ChildrenPropStrings.Add(newKey, tagInfo);

                    AddTagInfo(newKey, tagInfo);
                }
            }
            return tagsInfos;
        }






        /// <summary>
        /// Appends to the bucket for the name, creating it on first use. The caller must pass the
        /// name already lowercased; this method does not normalise it.
        /// </summary>
        private static void AddTagInfo(string name, TagInfo tagInfo)
        {
            if (!_tags.ContainsKey(name))
            {
                //On cree la liste
                List<TagInfo> newList = new List<TagInfo>() { tagInfo };
                _tags.Add(name, newList);
            }
            else
            {
                _tags[name].Add(tagInfo);
            }
        }

        /// <summary>
        /// An explicit ChildType on the attribute wins. Otherwise a generic property type yields
        /// its first generic argument: List&lt;IconFile&gt; gives IconFile with isACollection true,
        /// and a plain IconFile property gives IconFile with false. isACollection follows the
        /// property's genericity even when ChildType overrides the type.
        /// </summary>
        private static void GetChildType(XmlChildrenTagsAttribute attr, PropertyInfo prop, out Type childType, out bool isACollection)
        {
            Type type = prop.PropertyType;
            Type[] genericArgumentsForType = type.GetGenericArguments();

            isACollection = genericArgumentsForType.Count() != 0;
            childType = attr.ChildType ?? (isACollection ? genericArgumentsForType[0] : prop.PropertyType);
        }

        /// <summary>
        /// If type allready exist, we update the parents (because of multiple parent, or new datamodel parent)
        /// </summary>
        private static List<TagInfo> CheckIfAlreadyInitialisedAndUptateParents(Type type, TagInfo parent = null, TagInfo dataModelParent = null)//multi parent (prog and graph), so the same type with different M parents and dataModelParent
        {
            // TagInfos are matched by their current Name against the type's declared tag names, so
            // a TagInfo renamed by EndInitialisationOfCallbackTagInfo no longer matches. If
            // nothing matches, null is returned and the caller builds the type again, appending to
            // the existing list.
            if (_initialisedTagsInfos.ContainsKey(type))
            {
                List<TagInfo> tagInfos = new List<TagInfo>();
                var attributesTag = (XmlTagAttribute[])type.GetCustomAttributes(typeof(XmlTagAttribute), true);
                foreach (var xmlTagAttribute in attributesTag)
                {
                    foreach (TagInfo ti in _initialisedTagsInfos[type])
                    {
                        if (xmlTagAttribute.Name.ToLower(CultureInfo.InvariantCulture) == ti.Name)
                        {
                            // Parents and data-model parents are added without duplicates, so
                            // visiting the same edge again changes nothing.
                            if (parent != null && !ti.Parents.Contains(parent))
                            {
                                ti.Parents.Add(parent);
                            }

                            if (dataModelParent != null)
                            {
                                if (ti.DataModelParents == null) ti.DataModelParents = new List<TagInfo>();
                                if (!ti.DataModelParents.Contains(dataModelParent)) ti.DataModelParents.Add(dataModelParent);
                            }

                            tagInfos.Add(ti);
                        }

                    }
                }
                if (tagInfos.Count != 0) return tagInfos;
            }
            else
            {
                // This empty entry is what lets a recursive call see that the type is already
                // being built.
                _initialisedTagsInfos.Add(type, new List<TagInfo>());
            }

            return null;
        }

        /// <summary>
        /// Records on the owning tag which ChildrenInfo handles each child tag name found inside a
        /// given RealParent type, as ChildrenChildrenInfos[RealParent][lowercased child name].
        /// </summary>
        private static void AddChildrenWithRealParent(TagInfo tagInfo, XmlChildrenTagsAttribute childrenPropAttr, PropertyInfo childrenProp, ChildrenInfo childrenInfoToAdd)
        {

            if (tagInfo.ChildrenChildrenInfos == null)
                tagInfo.ChildrenChildrenInfos = new Dictionary<Type, Dictionary<string, ChildrenInfo>>();

            Dictionary<Type, Dictionary<string, ChildrenInfo>> ctidic = tagInfo.ChildrenChildrenInfos;

            Dictionary<string, ChildrenInfo> ctidicchidren;
            Type realParent = childrenPropAttr.RealParent;
            var exist = ctidic.TryGetValue(realParent, out ctidicchidren);
            if (exist == false)
            {
                ctidicchidren = new Dictionary<string, ChildrenInfo>();
                ctidic.Add(realParent, ctidicchidren);
            }

            List<string> l = new List<string>();
            // A callback child is known only by the callback's name; otherwise every tag name
            // declared on the child type is registered.
            var callbackAttr = childrenPropAttr as XmlTagCallbackAttribute;
            if (callbackAttr != null)
            {
                l.Add(callbackAttr.Name.ToLower(CultureInfo.InvariantCulture));
            }
            else
            {
                GetChildType(childrenPropAttr, childrenProp, out Type childType, out bool isACollection);

                var attributesTag = childType.GetAttributes<XmlTagAttribute>();
                l.AddRange(attributesTag.Select(childTagAttribute => childTagAttribute.Name.ToLower(CultureInfo.InvariantCulture)));
            }

            foreach (var childrenTagName in l)
            {
                // Two properties of one tag that claim the same child name under the same real
                // parent throw.
                if (ctidicchidren.ContainsKey(childrenTagName))
                    throw new Exception(string.Format("{0} tag already get a child named {1}", realParent.Name, childrenTagName));

                ctidicchidren.Add(childrenTagName, childrenInfoToAdd);
            }
        }


        private static List<TagInfo> GetRealParentTagsInfo(ChildrenInfo childrenInfo)
        {
            XmlChildrenTagsAttribute childrenAttribute= childrenInfo.Attribute;

            Type childType = childrenInfo.Type;
            List<TagInfo> tagsInfo = new List<TagInfo>();

            // The RealParent type must itself declare XmlTagAttribute, or the check below throws.
            var realParentXmlTagAttributes =childrenAttribute.RealParent.GetAttributes<XmlTagAttribute>();
            if (!realParentXmlTagAttributes.Any())
                throw new Exception($"RealParent '{childrenAttribute.RealParent.Name}' on the child attribute for the property on the type '{childType.Name}' isn't a correct tag");

            foreach (var realParentXmlTagAttribute in realParentXmlTagAttributes)
            {
                string realParentName = realParentXmlTagAttribute.Name.ToLower(CultureInfo.InvariantCulture);

                bool exist = _tags.TryGetValue(realParentName, out List<TagInfo> tagInfoList);// We get all the TagInfo with the name. 
                if (!exist)
                {
                    // A real parent not yet built is built here as a root with no parents, then
                    // looked up again.
                    InitTagsInfosWithTypeAndParent(childrenAttribute.RealParent, null, null);  // On fait une premiere initialisation pour le TagInfo du real parent. 
                    exist = _tags.TryGetValue(realParentName, out tagInfoList);// On reessaie de le trouver
                    if (!exist)// Si toujours pas, erreur
                    {
                        throw new Exception(string.Format("Error while initialise the tag {0} as realParent", realParentXmlTagAttribute.Name));
                    }
                }

                // The name's bucket can also hold TagInfos of other types or property tags with
                // the same name. Only those whose Type is exactly RealParent are kept, so a
                // subclass does not match.
                tagsInfo.AddRange(tagInfoList.Where(realParentTagInfo => realParentTagInfo.Type == childrenAttribute.RealParent));
            }

            return tagsInfo;
        }

        /// <summary>
        /// etape finale de l'initialisation.
        /// </summary>
        private static void EndInitialisationOfCallbackTagInfo(TagInfo callbackTagInfo, XmlTagCallbackAttribute callbackAttr, List<TagInfo> parents, List<TagInfo> dataModelParents)
        {
            string newKey = callbackAttr.Name.ToLower(CultureInfo.InvariantCulture);

            // The TagInfo was first filed under its type's tag name. It is moved to the callback
            // name's bucket so that name lookups find it only under the new name.
            if (_tags[callbackTagInfo.Name] != null)
                _tags[callbackTagInfo.Name].Remove(callbackTagInfo);//remove the false name

            callbackTagInfo.Name = newKey;
            // Both parent lists are replaced, not merged.
            callbackTagInfo.Parents = parents;
            callbackTagInfo.DataModelParents = dataModelParents;
            AddTagInfo(newKey, callbackTagInfo);
        }

        #endregion Initialisation

    }
}
