/*
 * Reads property relationship rules from the XML files listed under the configuration's
 * Relationships node and answers lookups against them. Load reads each enabled relationship file,
 * LoadForTarget splits each Relationships element by target, and the three LoadProperty methods
 * fill five static caches. Each cache is keyed first by target and then by MaterialPropertyKey.
 * The lookup methods are lazy iterators: on first enumeration they call Load if their cache is
 * still null, and they widen the key with IncludeGenericForms before matching. ResetDependency
 * uses the required-dependency lookup to rewrite the live dependency lists on a material's
 * properties, and one class-wide lock serializes all cache access.
 */
namespace Melmedex.EngineeringData.Utilities {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using Melmedex.Utilities;
    using Melmedex.EngineeringData.Core;
    using Melviren.TabularData;
    using Melviren.ComponentSystem;
    using Melmedex.Utilities.Collections;
    using Melmedex.EngineeringData.Material;

    /// <summary>
    /// Holds only static members; it is never instantiated and keeps no per-instance state.
    /// </summary>
    public sealed class DependencyManager {
        private const string EMPTY_TARGET = "EMPTYTARGET"; // target value when no target is set.

        /// <summary>
        /// The private constructor stops callers from creating instances, so all access goes
        /// through the static methods.
        /// </summary>
        private DependencyManager() {
        }                

        /// <summary>
        /// Builds a key from the property and delegates. The result is a lazy iterator, so nothing
        /// is loaded or locked until the caller starts enumerating.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetDependencyProperties(IMaterialProperty materialProperty, string target) {
            return GetDependencyProperties(new MaterialPropertyKey(materialProperty), target);
        }

        /// <summary>
        /// Returns the required dependencies of a property. Matches are found under the key itself
        /// and under each of its generic forms, so a rule written for a general key also applies to
        /// a more specific one. The same dependency can be yielded more than once if several forms
        /// or targets match.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetDependencyProperties(MaterialPropertyKey materialPropertyKey, string target) {
            // Because this is an iterator, the lock is taken at the first MoveNext and held until
            // enumeration finishes or the enumerator is disposed. Callers must not block on
            // another thread that needs this lock while they are still enumerating.
            lock (_classLock) {
                // Load fills all five caches together, so a non-null dependency cache means the
                // other caches are populated as well.
                if (_propertyDependencies == null) {
                    Load();
                }

                // With no target, every target registered in FilterInformation.RelationshipTargets
                // is searched in turn. This includes EMPTYTARGET for Relationships elements that
                // had no target attribute.
                if (string.IsNullOrEmpty(target)) {
                    foreach (string tgt in FilterInformation.RelationshipTargets) {
                        if (_propertyDependencies.ContainsKey(tgt)) {
                            foreach (MaterialPropertyKey localkey in IncludeGenericForms(materialPropertyKey)) {
                                if (_propertyDependencies[tgt].ContainsKey(localkey)) {
                                    foreach (MaterialPropertyKey propertyKey in _propertyDependencies[tgt][localkey]) {
                                        yield return propertyKey;
                                    }
                                }
                            }
                        }
                    }
                } else {
                    // An unknown target is not an error; the enumeration is simply empty.
                    if (_propertyDependencies.ContainsKey(target)) {
                        foreach (MaterialPropertyKey localkey in IncludeGenericForms(materialPropertyKey)) {
                            if (_propertyDependencies[target].ContainsKey(localkey)) {
                                foreach (MaterialPropertyKey propertyKey in _propertyDependencies[target][localkey]) {
                                    yield return propertyKey;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload taking the four key parts as strings. It behaves the same way as
        /// the key overload, including lazy loading.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetDependencyProperties(string propertyName, string definitionMethod, string behavior, string qualifierColl, string target) {
            return GetDependencyProperties(new MaterialPropertyKey(propertyName, definitionMethod, behavior, qualifierColl), target);
        }

        /// <summary>
        /// Returns the properties whose rules list this key as a required dependency. The input key
        /// is matched exactly, with no generic forms. Each result is then expanded through
        /// IncludeGenericForms, so a key stored with definition method and behavior comes back as
        /// four keys.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetPropertiesThatDependOn(MaterialPropertyKey materialPropertyKey, string target) {
            lock (_classLock) {
                // This method checks the reverse cache for null, but Load fills it together with
                // the forward cache.
                if (_propertyDependenciesReverse == null) {
                    Load();
                }

                // Same target rule as the forward lookup: an empty target walks each registered
                // relationship target.
                if (string.IsNullOrEmpty(target)) {
                    foreach (string tgt in FilterInformation.RelationshipTargets) {
                        if (_propertyDependenciesReverse.ContainsKey(tgt)) {                        
                            if (_propertyDependenciesReverse[tgt].ContainsKey(materialPropertyKey)) {
                                foreach (MaterialPropertyKey propertyKey in _propertyDependenciesReverse[tgt][materialPropertyKey]) {                                
                                    foreach (MaterialPropertyKey localkey in IncludeGenericForms(propertyKey)) {
                                        yield return localkey;
                                    }
                                }
                            }
                        }
                    }
                } else {
                    if (_propertyDependenciesReverse.ContainsKey(target)) {                    
                        if (_propertyDependenciesReverse[target].ContainsKey(materialPropertyKey)) {
                            foreach (MaterialPropertyKey propertyKey in _propertyDependenciesReverse[target][materialPropertyKey]) {
                                foreach (MaterialPropertyKey localkey in IncludeGenericForms(propertyKey)) {
                                    yield return localkey;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the dependencies marked optional in the XML. These come from the same Property
        /// elements as the required ones but are stored in a separate cache. Optional dependencies
        /// get no reverse entry, so GetPropertiesThatDependOn never reports them.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetOptionalDependencyProperties(MaterialPropertyKey materialPropertyKey, string target) {
            lock (_classLock) {
                if (_propertyOptionalDependencies == null) {
                    Load();
                }

                // With no target, every registered relationship target is searched, as in
                // GetDependencyProperties.
                if (string.IsNullOrEmpty(target)) {
                    foreach (string tgt in FilterInformation.RelationshipTargets) {
                        if (_propertyOptionalDependencies.ContainsKey(tgt)) {
                            foreach (MaterialPropertyKey localkey in IncludeGenericForms(materialPropertyKey)) {
                                if (_propertyOptionalDependencies[tgt].ContainsKey(localkey)) {
                                    foreach (MaterialPropertyKey propertyKey in _propertyOptionalDependencies[tgt][localkey]) {
                                        yield return propertyKey;
                                    }
                                }
                            }
                        }
                    }
                } else {
                    if (_propertyOptionalDependencies.ContainsKey(target)) {
                        foreach (MaterialPropertyKey localkey in IncludeGenericForms(materialPropertyKey)) {
                            if (_propertyOptionalDependencies[target].ContainsKey(localkey)) {
                                foreach (MaterialPropertyKey propertyKey in _propertyOptionalDependencies[target][localkey]) {
                                    yield return propertyKey;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Key-building overload; enumeration is still deferred to the caller.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetOptionalDependencyProperties(IMaterialProperty materialProperty, string target) {
            return GetOptionalDependencyProperties(new MaterialPropertyKey(materialProperty), target);
        }

        /// <summary>
        /// String-part overload of the optional-dependency lookup.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetOptionalDependencyProperties(string propertyName, string definitionMethod, string behavior, string qualifierColl, string target) {
            return GetOptionalDependencyProperties(new MaterialPropertyKey(propertyName, definitionMethod, behavior, qualifierColl), target);
        }

        /// <summary>
        /// String-part overload. It inherits the rule that an empty target yields nothing.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetMutualExclusions(string propertyName, string definitionMethod, string behavior, string qualifierColl, string target) {
            return GetMutualExclusions(new MaterialPropertyKey(propertyName, definitionMethod, behavior, qualifierColl), target);
        }

        /// <summary>
        /// Unlike the other lookups, this one gives nothing at all when target is
        /// null or empty; it does not search every target.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetMutualExclusions(MaterialPropertyKey materialPropertyKey, string target) {
            // The lock is held for the whole enumeration, as in the other iterator lookups.
            lock (_classLock) {
                if (_propertyMutualExclusions == null) {
                    Load();
                }

                // Both conditions are checked together, so a null, empty or unknown target gives
                // an empty sequence without error.
                if (!string.IsNullOrEmpty(target) && _propertyMutualExclusions.ContainsKey(target)) {
                    // Each generic form of the key is tried, so an exclusion recorded for a
                    // general key also applies to a more specific one.
                    foreach (MaterialPropertyKey localkey in IncludeGenericForms(materialPropertyKey)) {
                        if (_propertyMutualExclusions[target].ContainsKey(localkey)) {
                            foreach (MaterialPropertyKey key in _propertyMutualExclusions[target][localkey]) {
                                yield return key;
                            }
                        }
                    }
                }
            }
        }

        public static IEnumerable<MaterialPropertyKey> GetMutualExclusions(IMaterialProperty materialProperty, string target) {
            return GetMutualExclusions(new MaterialPropertyKey(materialProperty), target);
        }

        /// <summary>
        /// Holds the lock while enumerating. With no target it walks this cache's own keys, not
        /// FilterInformation.RelationshipTargets, so all loaded targets are covered.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetMutualExceptions(MaterialPropertyKey materialPropertyKey, string target) {
            // Load is triggered through this cache's own null check. Any one of the five caches
            // being null causes a full reload.
            lock (_classLock) {
                if (_propertyMutualExceptions == null) {
                    Load();
                }

                // An empty target walks the keys of this cache rather than the shared target list.
                if (string.IsNullOrEmpty(target)) {
                    if (_propertyMutualExceptions.Keys.Count > 0) {
                        foreach (string tgt in _propertyMutualExceptions.Keys) {
                            // This check always passes here, because the loop is iterating this
                            // dictionary's own keys.
                            if (_propertyMutualExceptions.ContainsKey(tgt)) {
                                foreach (MaterialPropertyKey localkey in IncludeGenericForms(materialPropertyKey)) {
                                    if (_propertyMutualExceptions[tgt].ContainsKey(localkey)) {
                                        foreach (MaterialPropertyKey key in _propertyMutualExceptions[tgt][localkey]) {
                                            yield return key;
                                        }
                                    }
                                }
                            }
                        }
                    }
                } else {
                    if (_propertyMutualExceptions.ContainsKey(target)) {
                        // Generic forms of the key are tried here too. This dictionary, unlike the
                        // other four, compares keys with _materialPropertyKeyComparer.
                        foreach (MaterialPropertyKey localkey in IncludeGenericForms(materialPropertyKey)) {
                            if (_propertyMutualExceptions[target].ContainsKey(localkey)) {
                                foreach (MaterialPropertyKey key in _propertyMutualExceptions[target][localkey]) {
                                    yield return key;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the key from property data instead of a property object, then delegates.
        /// </summary>
        public static IEnumerable<MaterialPropertyKey> GetMutualExceptions(IMaterialPropertyData materialPropertyData, string target) {
            return GetMutualExceptions(new MaterialPropertyKey(materialPropertyData), target);
        }        

        /// <summary>
        /// Yields the key followed by its less specific forms, in this order: the key itself, its
        /// type-name-only form, the form without behavior, and the form without definition method.
        /// Example: a key with name, definition method and behavior that is not type-name-only
        /// yields 4 keys. A key for which HasTypeNameOnly is true and which lacks a definition
        /// method or behavior yields only itself.
        /// </summary>
        internal static IEnumerable<MaterialPropertyKey> IncludeGenericForms(MaterialPropertyKey key) {
            yield return key;
            if (!key.HasTypeNameOnly) {
                yield return key.NewKeyTypeNameOnly();
            }
            // The two partial forms are produced only when both parts are present, because
            // dropping one of them only narrows things down when the other remains.
            if (key.HasDefinitionMethodDefined && key.HasBehaviorDefined) {
                yield return key.NewKeyNoBehavior();
                yield return key.NewKeyNoDefinitionMethod();
            }
        }

        /// <summary>
        /// Required dependencies, mapped as target to property key to the keys that property needs.
        /// </summary>
        private static Dictionary<string, Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>> _propertyDependencies = null;
        /// <summary>
        /// Optional dependencies, using the same target and key layout as the required cache.
        /// </summary>
        private static Dictionary<string, Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>> _propertyOptionalDependencies = null;
        /// <summary>
        /// For each key, the other members of every MutuallyExclusive group that contains it.
        /// </summary>
        private static Dictionary<string, Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>> _propertyMutualExclusions = null;
        /// <summary>
        /// Reverse of the required cache: each dependency key maps to the keys that need it. It is
        /// filled only from required, never optional, entries.
        /// </summary>
        private static Dictionary<string, Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>> _propertyDependenciesReverse = null;
        /// <summary>
        /// For each key, the other keys gathered by LoadPropertyMutualExceptions. This is the only
        /// cache whose inner dictionaries use the custom comparer.
        /// </summary>
        private static Dictionary<string, Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>> _propertyMutualExceptions = null;

        /// <summary>
        /// Shared comparer instance, used only when creating the mutual exceptions dictionaries.
        /// </summary>
        private static MaterialPropertyKeyComparer _materialPropertyKeyComparer = new MaterialPropertyKeyComparer();

        /// <summary>
        /// Monitor locks are reentrant, so ResetDependency can call Load and
        /// GetDependencyProperties on the same thread without deadlocking.
        /// </summary>
        private static readonly object _classLock = new object(); // lock object to keep multiple runs serialized by threads

        #region Loading -- at first time done we load and cache all the data for all the material properties

        /// <summary>
        /// Replaces all five caches with new empty dictionaries and then fills them. Every lookup
        /// only calls this while its cache is null, so in practice it runs on first use.
        /// </summary>
        private static void Load() {
            lock (_classLock) {
                // The caches are assigned before anything is read. If the configuration has no
                // Relationships node, they stay empty but non-null, and later lookups do not try
                // to load again.
                _propertyDependencies = new Dictionary<string, Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>>();
                _propertyOptionalDependencies = new Dictionary<string, Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>>();
                _propertyMutualExclusions = new Dictionary<string, Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>>();
                _propertyDependenciesReverse = new Dictionary<string, Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>>();
                _propertyMutualExceptions = new Dictionary<string, Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>>();

                XmlNode configRoot = Preference.Instance.ConfigureRoot;

                XmlNode nodeRelationships = configRoot.SelectSingleNode("Relationships");

                if (nodeRelationships == null) {
                    return;
                }

                // Only entries that Util.GetEnabledFiles returns are read, and entries without a
                // filename attribute are skipped.
                foreach (XmlNode node in Util.GetEnabledFiles("Relationship", nodeRelationships)) {
                    if (node.Attributes["filename"] != null) {
                        // get the general path
                        string sourcefile = Util.CheckAbsoluteFilePath(node.Attributes["filename"].Value);
                        // Files load in configuration order. A later file adds to the sets for
                        // keys an earlier file already defined instead of replacing them.
                        LoadSourceFile(sourcefile);
                    }
                }
            }
        }

        /// <summary>
        /// Parses one relationship file and passes each top-level Relationships element to
        /// LoadForTarget. A file whose root element is not EngineeringData contributes nothing.
        /// </summary>
        private static void LoadSourceFile(string sourcefile) {
            XmlDocument xmlNodes = new XmlDocument();

            try {
                string filepath = Util.CheckAbsoluteFilePath(sourcefile);

                // get the metadata path
                string relMetadataPath = ".." + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + "Metadata";
                // The path is resolved once more, using a relative part made of two parent steps
                // followed by Metadata.
                filepath = Util.CheckRelativeFilePath(filepath, relMetadataPath);

                xmlNodes.Load(filepath);
            } catch (Exception) {
                return;
            }

            XmlElement nodeEngData = xmlNodes.DocumentElement;

            if (nodeEngData == null || nodeEngData.Name != "EngineeringData") {
                return;
            }

            XmlNodeList xmlNodeList = nodeEngData.SelectNodes("Relationships");

            foreach (XmlNode node in xmlNodeList) {
                LoadForTarget(node);
            }
        }

        /// <summary>
        /// This routine loads the relationships of one relationships element for each of its targets.
        /// The target is taken from the 'target' attribute, or "empty" if one is not set on the relationships element
        /// </summary>
        /// <param name="nodeRelationships"></param>
        private static void LoadForTarget(XmlNode nodeRelationships) {

            // A target attribute such as "A|B" gives two targets. The same child elements are then
            // parsed once for each target, so both targets get identical rules from this element.
            List<string> targets = new List<string>();
            if (nodeRelationships.Attributes != null && nodeRelationships.Attributes["target"] != null) {
                targets.AddRange(nodeRelationships.Attributes["target"].Value.Split('|')); // split the target values
            } else {
                targets.Add(EMPTY_TARGET);
            }

            foreach (string target in targets) {
                // The target is registered globally so that lookups with an empty target will
                // search it.
                FilterInformation.RelationshipTargets.Add(target);
                // The inner dictionaries are created only once per target, so several elements or
                // files that share a target add to the same maps.
                if (!_propertyDependencies.ContainsKey(target)) {
                    _propertyDependencies.Add(target, new Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>());
                }
                if (!_propertyOptionalDependencies.ContainsKey(target)) {
                    _propertyOptionalDependencies.Add(target, new Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>());
                }
                if (!_propertyMutualExclusions.ContainsKey(target)) {
                    _propertyMutualExclusions.Add(target, new Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>());
                }
                if (!_propertyDependenciesReverse.ContainsKey(target)) {
                    _propertyDependenciesReverse.Add(target, new Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>());
                }
                if (!_propertyMutualExceptions.ContainsKey(target)) {
                    // The mutual exceptions map uses the custom key comparer; the other four rely
                    // on MaterialPropertyKey's default equality.
                    _propertyMutualExceptions.Add(target, new Dictionary<MaterialPropertyKey, Set<MaterialPropertyKey>>(_materialPropertyKeyComparer));
                }

                XmlNode nodeProperties = nodeRelationships.SelectSingleNode("PropertyDependencies");
                LoadPropertyDependencies(nodeProperties, target);

                XmlNode nodeMutualExclusions = nodeRelationships.SelectSingleNode("MutualExclusions");
                LoadPropertyMutualExclusions(nodeMutualExclusions, target);

                XmlNode nodeMutualExceptions = nodeRelationships.SelectSingleNode("MutualExceptions");
                LoadPropertyMutualExceptions(nodeMutualExceptions, target);
            }
        }

        /// <summary>
        /// Each outer Property element is a dependent property, and its nested Property elements
        /// are what it depends on. An outer element with no name attribute is ignored. Missing
        /// definitionMethod, behavior or qualifierColl attributes default to empty strings.
        /// </summary>
        private static void LoadPropertyDependencies(XmlNode nodeProperties, string target) {
            if (nodeProperties == null) {
                return;
            }

            foreach (XmlNode node in nodeProperties.SelectNodes("Property")) {
                string nodeName = string.Empty;
                string nodeDefinitionMethod = string.Empty;
                string nodeBehavior = string.Empty;
                string nodeQualifierColl = string.Empty;

                if (node.Attributes == null || node.Attributes["name"] == null) {
                    continue;
                }

                nodeName = node.Attributes["name"].Value;

                if (node.Attributes["definitionMethod"] != null) {
                    nodeDefinitionMethod = node.Attributes["definitionMethod"].Value;
                }

                if (node.Attributes["behavior"] != null) {
                    nodeBehavior = node.Attributes["behavior"].Value;
                }

                if (node.Attributes["qualifierColl"] != null) {
                    nodeQualifierColl = node.Attributes["qualifierColl"].Value;
                }
                Set<MaterialPropertyKey> depCollection = new Set<MaterialPropertyKey>();
                Set<MaterialPropertyKey> optionalDepCollection = new Set<MaterialPropertyKey>();

                foreach (XmlNode subNode in node.SelectNodes("Property")) {
                    string childNodeName = string.Empty;
                    string depNodeDefinitionMethod = string.Empty;
                    string depNodeBehavior = string.Empty;
                    string depNodeQualifierColl = string.Empty;

                    if (subNode.Attributes != null && subNode.Attributes["name"] != null) {
                        childNodeName = subNode.Attributes["name"].Value;
                    }
                    if (subNode.Attributes["definitionMethod"] != null) {
                        depNodeDefinitionMethod = subNode.Attributes["definitionMethod"].Value;
                    }
                    if (subNode.Attributes["behavior"] != null) {
                        depNodeBehavior = subNode.Attributes["behavior"].Value;
                    }
                    if (subNode.Attributes["qualifierColl"] != null) {
                        depNodeQualifierColl = subNode.Attributes["qualifierColl"].Value;
                    }
                    if (subNode.Attributes["optional"] != null) {
                        // Only the exact text of bool.TrueString marks a dependency as optional.
                        // Any other value, or no optional attribute at all, puts the child in the
                        // required set.
                        if (subNode.Attributes["optional"].Value == bool.TrueString) {
                            optionalDepCollection.Add(new MaterialPropertyKey(childNodeName, depNodeDefinitionMethod, depNodeBehavior, depNodeQualifierColl));
                            continue; // the optional are handled in another set...
                        }
                    }
                    depCollection.Add(new MaterialPropertyKey(childNodeName, depNodeDefinitionMethod, depNodeBehavior, depNodeQualifierColl));
                }

                // The dependent key is built only after the children are read. If the outer
                // element has no children, neither set has entries and nothing is stored.
                MaterialPropertyKey key = new MaterialPropertyKey(nodeName, nodeDefinitionMethod, nodeBehavior, nodeQualifierColl);

                if (depCollection.Count > 0) {
                    //dependencies
                    if (_propertyDependencies[target].ContainsKey(key)) {
                        // A repeated key, whether from the same file or a later one, merges its
                        // dependencies into the existing set.
                        _propertyDependencies[target][key].AddMany(depCollection);
                    } else {
                        // The set built for this element is stored directly as the cache entry, so
                        // later merges for the same key extend this same instance.
                        _propertyDependencies[target].Add(key, depCollection);
                    }

                    // Each required dependency gets a reverse entry pointing back to the dependent
                    // key. For example, if A needs B and C, then B maps to {A} and C maps to {A}.
                    foreach (MaterialPropertyKey depkey in depCollection) {
                        if (_propertyDependenciesReverse[target].ContainsKey(depkey)) {
                            _propertyDependenciesReverse[target][depkey].Add(key);
                        } else {
                            // The new reverse set starts with the dependent key as its only
                            // member.
                            Set<MaterialPropertyKey> localSet = new Set<MaterialPropertyKey>(key);
                            _propertyDependenciesReverse[target].Add(depkey, localSet);
                        }
                    }
                }

                if (optionalDepCollection.Count > 0) {
                    if (_propertyOptionalDependencies[target].ContainsKey(key)) {
                        _propertyOptionalDependencies[target][key].AddMany(optionalDepCollection);
                    } else {
                        _propertyOptionalDependencies[target].Add(key, optionalDepCollection);
                    }
                }
            }
        }

        /// <summary>
        /// Each MutuallyExclusive group of N ModelData entries maps every member to the other N-1
        /// members. For example, a group of A, B and C gives A to {B, C}, B to {A, C} and C to {A,
        /// B}. A key that appears in several groups collects the union of its partners.
        /// </summary>
        private static void LoadPropertyMutualExclusions(XmlNode nodeMutualExclusions, string target) {
            if (nodeMutualExclusions == null) {
                return;
            }
            foreach (XmlNode node in nodeMutualExclusions.SelectNodes("MutuallyExclusive")) {
                Set<MaterialPropertyKey> mutualExclusions = new Set<MaterialPropertyKey>();

                foreach (XmlNode subNode in node.SelectNodes("ModelData")) {
                    string definitionMethod = string.Empty;
                    string behavior = string.Empty;
                    string qualifierCollName = string.Empty;

                    if (subNode.Attributes["definitionMethod"] != null) {
                        definitionMethod = subNode.Attributes["definitionMethod"].Value;
                    }
                    if (subNode.Attributes["behavior"] != null) {
                        behavior = subNode.Attributes["behavior"].Value;
                    }
                    if (subNode.Attributes["qualifierColl"] != null) {
                        qualifierCollName = subNode.Attributes["qualifierColl"].Value;
                    }

                    // The qualifier string in the key comes from the collection that
                    // QualifierCollHelper builds, not from the raw attribute text. This keeps it
                    // in the same form used when keys are built elsewhere.
                    IQualifierColl qualifierColl = QualifierCollHelper.CreateQualifierColl(definitionMethod, behavior, qualifierCollName);

                    // The property name is the element's inner text rather than a name attribute.
                    mutualExclusions.Add(new MaterialPropertyKey(subNode.InnerText, definitionMethod, behavior, qualifierColl.ToString()));
                }

                foreach (MaterialPropertyKey key in mutualExclusions) {
                    // Each member gets its own copy of the group with itself removed, so the
                    // stored sets never share an instance.
                    Set<MaterialPropertyKey> exclusions = new Set<MaterialPropertyKey>();
                    exclusions.AddMany(mutualExclusions);
                    exclusions.Remove(key);
                    if (!_propertyMutualExclusions[target].ContainsKey(key)) {
                        _propertyMutualExclusions[target].Add(key, exclusions);
                    } else {
                        _propertyMutualExclusions[target][key].AddMany(exclusions);
                    }
                }
            }
        }

        /// <summary>
        /// Each named Property element contributes one key per DefinitionMethod child. Each key
        /// carries that method's first Behavior and a qualifier collection built from the Qualifier
        /// children.
        /// </summary>
        private static void LoadPropertyMutualExceptions(XmlNode nodeMutualExceptions, string target) {
            if (nodeMutualExceptions == null) {
                return;
            }

            // This set is created once for the whole MutualExceptions element and keeps growing
            // across Property elements. When a property is processed, its keys are paired with
            // every key collected so far, including keys from earlier properties.
            Set<MaterialPropertyKey> exceptions = new Set<MaterialPropertyKey>();

            foreach (XmlNode node in nodeMutualExceptions.SelectNodes("Property")) {
                string nodeName = string.Empty;
                if (node.Attributes != null && node.Attributes["name"] != null) {
                    nodeName = node.Attributes["name"].Value;

                    foreach (XmlNode subNode in node.SelectNodes("DefinitionMethod")) {
                        string nodeDefinitionMethod = string.Empty;
                        if (subNode.Attributes["name"] != null) {
                            nodeDefinitionMethod = subNode.Attributes["name"].Value;
                        }
                        string nodeBehavior = string.Empty;

                        int nBehaviors = subNode.SelectNodes("Behavior").Count;
                        // Only the first Behavior element is used for the key, even when several
                        // are present.
                        XmlNode nodeBehaviorName = subNode.SelectSingleNode("Behavior");
                        if (nodeBehaviorName != null && nodeBehaviorName.Attributes["name"] != null) {
                            nodeBehavior = nodeBehaviorName.Attributes["name"].Value;
                        }
                        IQualifierColl qualifierColl = QualifierCollHelper.CreateQualifierColl(nodeDefinitionMethod, nodeBehavior);
                        // If the helper returns no collection, an empty one is used, so the
                        // qualifier string in the key is still built from an object.
                        if (qualifierColl == null) {
                            qualifierColl = new QualifierCollClass();
                        }
                        foreach (XmlNode qualifierNode in subNode.SelectNodes("Qualifier")) {
                            // A Qualifier is added only when it has both a name and a
                            // qualification attribute; otherwise it is skipped.
                            if (qualifierNode.Attributes["name"] != null && qualifierNode.Attributes["qualification"] != null) {
                                QualifierClass qualifier = qualifierColl.AddNew() as QualifierClass;
                                qualifier.Name = qualifierNode.Attributes["name"].Value;
                                qualifier.Qualification = qualifierNode.Attributes["qualification"].Value;
                            }
                        }
                        exceptions.Add(new MaterialPropertyKey(nodeName, nodeDefinitionMethod, nodeBehavior, qualifierColl.ToString()));
                    }
                    // This pass re-merges every collected key after each property. Because the
                    // merge uses AddMany into sets, keys already present for an earlier property
                    // are not added twice.
                    foreach (MaterialPropertyKey key in exceptions) {
                        Set<MaterialPropertyKey> setExceptions = new Set<MaterialPropertyKey>();
                        setExceptions.AddMany(exceptions);
                        setExceptions.Remove(key);
                        if (!_propertyMutualExceptions[target].ContainsKey(key)) {
                            _propertyMutualExceptions[target].Add(key, setExceptions);
                        } else {
                            _propertyMutualExceptions[target][key].AddMany(setExceptions);
                        }
                    }
                }
            }
        }
        #endregion

        
        /// <summary>
        /// reset will first update the property object in the material by removing any existing dependency relationship information,
        /// and then add back the dependency relationship information (from the material library).  It is the material object
        /// property that holds the 'live' information.
        /// </summary>
        /// <param name="material"></param>
        /// <param name="target"></param>
        public static void ResetDependency(IMaterial material, string target) {
            // Takes the lock for the whole material, so the caches cannot be reloaded while its
            // properties are being rewritten.
            lock (_classLock) {
                if (_propertyDependencies == null) {
                    Load();
                }

                // Each property of the material is reset separately, and dependencies are resolved
                // only against properties of this same material.
                foreach (IMaterialProperty property in material.MaterialProperties) {
                    ResetDependency(property, material, target);
                }
            }
        }

        /// <summary>
        /// Makes a property's live dependencies match the required dependencies in the cache.
        /// Cached keys are mapped to the owner's properties by type name, and keys with no matching
        /// property on the owner are dropped. For example, if the cache says B and C but the owner
        /// has only B, the live list ends up containing B.
        /// </summary>
        private static void ResetDependency(IMaterialProperty property, IMaterial owner, string target) {
            lock (_classLock) {
                if (_propertyDependencies == null) {
                    Load();
                }

                List<IMaterialProperty> newDependencyList = new List<IMaterialProperty>();

                // With no target, the results of every registered target are concatenated. A
                // property that is found through several targets or generic forms is added to the
                // list once for each match.
                if (string.IsNullOrEmpty(target)) {
                    foreach (string tgt in FilterInformation.RelationshipTargets) {
                        foreach (MaterialPropertyKey propertyKey in GetDependencyProperties(property, tgt)) {
                            IMaterialProperty localProperty = owner.MaterialProperties.GetByType(propertyKey.TypeName);
                            if (localProperty != null) {
                                newDependencyList.Add(localProperty);
                            }
                        }
                    }
                } else {
                    foreach (MaterialPropertyKey propertyKey in GetDependencyProperties(property, target)) {
                        IMaterialProperty localProperty = owner.MaterialProperties.GetByType(propertyKey.TypeName);
                        if (localProperty != null) {
                            newDependencyList.Add(localProperty);
                        }
                    }
                }

                List<IMaterialProperty> depForDeletion = new List<IMaterialProperty>();
                // Removals are collected first and applied afterwards, so the loop does not remove
                // entries from the list it is indexing by position.
                for (int i = 0; i < property.DependencyCount; i++) {
                    IMaterialProperty dep = property.GetDependency(i);
                    // Existing dependencies that still appear in the new list are kept. Only those
                    // that no longer appear are removed.
                    if (!newDependencyList.Contains(dep)) {
                        depForDeletion.Add(dep);
                    }
                }
                foreach (IMaterialProperty dep in depForDeletion) {
                    property.RemoveDependency(dep);
                }

                // Every resolved property is passed to AddDependency, including ones that were
                // already present and kept above.
                if (newDependencyList.Count > 0) {
                    foreach (IMaterialProperty itm in newDependencyList) {
                        property.AddDependency(itm);
                    }
                }
            }
        }
    } // class DependencyManager
} // namespace Melmedex.EngineeringData.Utilities
