using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;
using Melmedex.EngineeringData.Material;
using Melmedex.SolverManager.ServerLib;
using Melmedex.SolverManager.ServerLib.ClientApi;


namespace Melmedex.EngineeringData.Utilities
{
    /// <summary>
    /// A strongly typed dictionary class to store the filter information.
    /// </summary>
    public class FilterDataColl : Dictionary<FilterInformation.FilterData, FilterInformation.FilterData>
    {
        /// <summary>
        /// This equals code came from the generation list in Visual Studio.
        /// </summary>
        /// <param name="obj">The object to be compared to this object.</param>
        /// <returns>True if the objects are respresenting the same data.</returns>
        public override bool Equals(object obj)
        {
            // A collection always equals itself, so the key scan below is skipped.
            if (ReferenceEquals(obj, this))
            {
                return true;
            }

            FilterDataColl filterDataColl = obj as FilterDataColl;
            if (filterDataColl == null)
            {
                return false;
            }

            // A size check comes first, so the key scan below only proves equality when both sides
            // hold the same number of distinct keys.
            if (this.Count != filterDataColl.Count)
            {
                return false;
            }

            // Only keys are compared, never values. Each key's equality comes from
            // FilterData.Equals (solver, physics and analysis). Insertion order does not matter.
            foreach (KeyValuePair<FilterInformation.FilterData, FilterInformation.FilterData> item in filterDataColl)
            {
                if (!this.ContainsKey(item.Key))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This equals code came from the generation list in Visual Studio.
        /// </summary>
        /// <returns>The length of the string value.</returns>
        public override int GetHashCode()
        {
            // Equal collections hold the same key strings, so their ToString lengths match, which
            // keeps the hash consistent with Equals. Different filters of equal text length share
            // a hash and fall back to Equals.
            return this.ToString().Length;
        }

        /// <summary>
        /// Overridden ToString method to print the filters of the
        /// collection separated by colons.
        /// </summary>
        /// <returns>The string value.</returns>
        public override string ToString()
        {
            // Keys join with ":" and each key itself prints as "Solver:Analysis:Physics". For
            // example, two keys give "A:S:P:B:T:Q", which is only used for hashing and display.
            StringBuilder s = new StringBuilder();
            foreach (KeyValuePair<FilterInformation.FilterData, FilterInformation.FilterData> item in this)
            {
                if (s.Length > 0)
                {
                    s.Append(":");
                }
                s.Append(item.Key.ToString());
            }

            return s.ToString();
        }
    }

    /// <summary>
    /// This static class holds information about what is necessary for
    /// the material manager to show the appropriate material properties
    /// based on the filter settings.
    /// Currently, this filtering must be turned on by setting the 
    /// enable-filter-for-analysis-system option in the config file to true.
    /// </summary>
    public static class FilterInformation
    {
        /// <summary>
        /// Separator between the qualifier sets of a supported property.
        /// </summary>
        private const string DEF_BEHAVIOR_SEP = ",";

        /// <summary>
        /// This class stroes solver solver, physics type
        /// and analysis type information together.
        /// </summary>
        /// <remarks>
        /// We still use names defined in DCS file for
        /// solver, physics type and analsys, but we don't
        /// have to if there's a better place to store
        /// them in the future.
        /// </remarks>
        public class FilterData
        {
            /// <summary>
            /// Always holds exactly the three keys "SolverType", "PhysicsType" and "AnalysisType".
            /// The property getters depend on that, and the constructors set all three.
            /// </summary>
            private Dictionary<string, string> properties;

            /// <summary>
            /// Default constructor.
            /// </summary>
            /// <param name="allProperties">The supported properties that are at least partially determined by the filter.</param>
            public FilterData(Dictionary<string, List<string>> allProperties)
            {
                // This constructor reads only the first usable entry of each list. A missing,
                // empty or blank value becomes "Any", which IsUnknown later reports.
                this.properties = new Dictionary<string, string>();

                List<string> lstAnalysis;
                // TryGetValue sets lstAnalysis to null when the key is absent, so the null checks
                // below cover missing keys as well as empty lists.
                allProperties.TryGetValue("AnalysisType", out lstAnalysis);
                if (lstAnalysis != null && lstAnalysis.Count > 0)
                {
                    if (string.IsNullOrEmpty(lstAnalysis[0]))
                    {
                        this.properties["AnalysisType"] = "Any";
                    }
                    else
                    {
                        this.properties["AnalysisType"] = lstAnalysis[0];
                    }
                }
                else
                {
                    this.properties["AnalysisType"] = "Any";
                }

                // This empties the caller's list inside allProperties. The caller's dictionary is
                // changed by building a filter, so callers must not need these lists afterwards.
                if (lstAnalysis != null)
                {
                    lstAnalysis.Clear();
                }
                
                // "PhysicsType" takes precedence over "Physics". When "PhysicsType" is present its
                // first entry is kept as is, even if it is empty, and is not mapped to "Any".
                allProperties.TryGetValue("PhysicsType", out lstAnalysis);
                if (lstAnalysis != null && lstAnalysis.Count > 0)
                {
                    this.properties["PhysicsType"] = lstAnalysis[0];
                }
                else
                {
                    allProperties.TryGetValue("Physics", out lstAnalysis);
                    if (lstAnalysis != null && lstAnalysis.Count > 0)
                    {
                        if (string.IsNullOrEmpty(lstAnalysis[0]))
                        {
                            this.properties["PhysicsType"] = "Any";
                        }
                        else
                        {
                            this.properties["PhysicsType"] = lstAnalysis[0];
                        }
                    }
                    else
                    {
                        this.properties["PhysicsType"] = "Any";
                    }
                }

                // This clears whichever list was found last: "PhysicsType", or "Physics" after the
                // fallback. When neither key exists, lstAnalysis is null here.
                if (lstAnalysis != null)
                {
                    lstAnalysis.Clear();
                }

                // "SolverType" likewise takes precedence over "Solver", and its first entry is
                // used unchanged.
                allProperties.TryGetValue("SolverType", out lstAnalysis);
                if (lstAnalysis != null && lstAnalysis.Count > 0)
                {
                    this.properties["SolverType"] = lstAnalysis[0];
                }
                else
                {
                    allProperties.TryGetValue("Solver", out lstAnalysis);
                    if (lstAnalysis != null && lstAnalysis.Count > 0)
                    {
                        // Both branches break, so only the first element decides. A blank first
                        // entry gives "Any" even when later entries are set.
                        foreach (string str in lstAnalysis)
                        {
                            if (!string.IsNullOrEmpty(str))
                            {
                                this.properties["SolverType"] = str;
                                break;
                            }
                            else
                            {
                                this.properties["SolverType"] = "Any";
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.properties["SolverType"] = "Any";
                    }
                }
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="solverName">the internal name of current solver.</param>
            /// <param name="physicsName">the internal name of current physics type.</param>
            /// <param name="analysisName">the internal name of current analysis type.</param>
            public FilterData(string solverName, string physicsName, string analysisName)
            {
                // No defaulting happens here. Empty or null names are stored as given, and the
                // all-empty filter acts as the "no filter" marker in FilterMaterialProperties.
                this.properties = new Dictionary<string, string>();
                this.properties["SolverType"] = solverName;
                this.properties["PhysicsType"] = physicsName;
                this.properties["AnalysisType"] = analysisName;
            }

            /// <summary>
            /// Property for solver.
            /// </summary>
            public string Solver
            {
                // The hash comes from ToString, so changing any of the three values while this
                // object is a key in a FilterDataColl or the cache changes its hash. Keys should
                // not be altered after insertion.
                get
                {
                    return this.properties["SolverType"];
                }
                set
                {
                    this.properties["SolverType"] = value;
                }
            }

            /// <summary>
            /// Property for physics type.
            /// </summary>
            public string Physics
            {
                get
                {
                    return this.properties["PhysicsType"];
                }
                set
                {
                    this.properties["PhysicsType"] = value;
                }
            }

            /// <summary>
            /// Property for analysis type.
            /// </summary>
            public string Analysis
            {
                get
                {
                    return this.properties["AnalysisType"];
                }
                set
                {
                    this.properties["AnalysisType"] = value;
                }
            }

            /// <summary>
            /// Property to indicate if any part of this filter is Unknown.
            /// This way we don't have to know/check which properties get changed.
            /// </summary>
            /// <returns>True if any part of the filter is "Any".</returns>
            public bool IsUnknown()
            {
                // "Any" is the placeholder the first constructor assigns to missing or blank
                // parts.
                if (Physics == "Any" || Solver == "Any" || Analysis == "Any")
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// This equals code came from the generation list in Visual Studio.
            /// </summary>
            /// <param name="obj">The object to be compared to this object.</param>
            /// <returns>True if the objects are respresenting the same data.</returns>
            public override bool Equals(object obj)
            {
                if (ReferenceEquals(obj, this))
                {
                    return true;
                }

                FilterData filterData = obj as FilterData;
                if (filterData == null)
                {
                    return false;
                }

                // This uses ordinal string comparison on all three parts, the same parts ToString
                // prints, so equal objects always produce equal hashes.
                if (filterData.Physics == this.Physics &&
                   filterData.Analysis == this.Analysis &&
                   filterData.Solver == this.Solver)
                {
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// This equals code came from the generation list in Visual Studio.
            /// </summary>
            /// <returns>The hash value of this class.</returns>
            public override int GetHashCode()
            {
                // The length of "Solver:Analysis:Physics" serves as the hash. For example, "X:Y:Z"
                // hashes to 5, the same as any other filter whose three names total 3 characters.
                return this.ToString().Length;
            }

            /// <summary>
            /// Overridden ToString method to append
            /// Solver:Analysis:Physics.
            /// </summary>
            /// <returns>The string value of the filter.</returns>
            public override string ToString()
            {
                StringBuilder s = new StringBuilder();
                s.Append(Solver);
                s.Append(":");
                s.Append(Analysis);
                s.Append(":");
                s.Append(Physics);
                return s.ToString();
            }
        }

        /// <summary>
        /// Application wide current filter state, for example,
        /// this flag is turned on/off in MB when the project tree
        /// element is selected or not.
        /// </summary>
        public static FilterDataColl ActiveStateFilter {
            get
            {
                // The lock only protects swapping the reference. The returned collection is
                // shared, and changes made to it afterwards happen outside this lock.
                lock (_classLock)
                {
                    return _activeStateFilter;
                }
            }
            set
            {
                lock (_classLock)
                {
                    _activeStateFilter = value;
                }
            }
        }

        /// <summary>
        /// The list of external data connectors that are bi-directionally related.
        /// </summary>
        public static List<string> RelationshipTargets
        {
            get
            {
                lock (_classLock)
                {
                    // This returns the live list, so callers that change it do so outside the
                    // lock.
                    return _relationshipTargets;
                }
            }
        }

        /// <summary>
        /// Application wide current active toolbox,
        /// for situation that a few external data connectors
        /// are instantiated, and user is double clicking
        /// external data cell, this filter is active filter
        /// per external data connector.
        /// </summary>
        public static FilterData ActiveToolboxFilter {
            get
            {
                lock(_classLock)
                {
                    return _activeToolboxFilter;
                }
            }
            set
            {
                lock( _classLock)
                {
                    _activeToolboxFilter = value;
                }
            }
        }

        /// <summary>
        /// Application wide current data source,
        /// for situation that a few data sources
        /// are instantiated, and user is double clicking
        /// external data connector's cell, this filter is
        /// active filter per data source.
        /// </summary>
        public static FilterDataColl ActiveContainerFilter {
            get
            {
                lock (_classLock)
                {
                    return _activeContainerFilter;
                }
            }
            set
            {
                lock (_classLock)
                {
                    _activeContainerFilter = value;
                }
            }
        }

        /// <summary>
        /// A dictionary to store multiple sets of Active ContainerFilter 
        /// to all data sources available. 
        /// The key is DataContainerReference for each data source,
        /// and value is data source filter.
        /// </summary>
        public static Dictionary<DataContainerReference, FilterDataColl> ContainerFilterDict {
            get
            {
                lock (_classLock)
                {
                    // The live dictionary is returned. SetContainerFilter and the other helpers
                    // lock, but direct use of this reference does not.
                    return _ContainerFilterDict;
                }
            }
            set
            {
                lock (_classLock)
                {
                    _ContainerFilterDict = value;
                }
            }
        }

        /// <summary>
        /// Utility function to extract solver
        /// type information in filter data collection.
        /// </summary>
        /// <param name="requestedFilter">A filter data collection to convert.</param>
        /// <returns>A dictionary object containing the converted filter.</returns>
        public static Dictionary<string, string> GetSolverTypes(FilterDataColl requestedFilter)
        {
            // Keys and values are the same name, so the dictionary works as a set of distinct
            // solvers. Duplicate solvers across filters collapse to one entry.
            Dictionary<string, string> solverDict = new Dictionary<string, string>();
            foreach (KeyValuePair<FilterData, FilterData> item in requestedFilter)
            {
                solverDict[item.Key.Solver] = item.Key.Solver;
            }
            return solverDict;
        }

        /// <summary>
        /// Utility function to extract physics type
        /// information in filter data collection.
        /// </summary>
        /// <param name="requestedFilter">A filter data collection to convert.</param> 
        /// <returns>A dictionary object containing the converted filter.</returns>
        public static Dictionary<string, string> GetPhysicsTypes(FilterDataColl requestedFilter)
        {
            Dictionary<string, string> physicsDict = new Dictionary<string, string>();
            foreach (KeyValuePair<FilterData, FilterData> item in requestedFilter)
            {
                physicsDict[item.Key.Physics] = item.Key.Physics;
            }
            return physicsDict;
        }

        /// <summary>
        /// Utility function to extract analysis type
        /// information in filter data collection.
        /// </summary>
        /// <param name="requestedFilter">A filter data collection to convert.</param>
        /// <returns>A dictionary object containing the converted filter.</returns>
        public static Dictionary<string, string> GetAnalysisTypes(FilterDataColl requestedFilter)
        {
            Dictionary<string, string> analysisDict = new Dictionary<string, string>();
            foreach (KeyValuePair<FilterData, FilterData> item in requestedFilter)
            {
                analysisDict[item.Key.Analysis] = item.Key.Analysis;
            }
            return analysisDict;
        }

        /// <summary>
        /// Utility function to check if material property filtering needs to be on. 
        /// </summary>
        /// <param name="requestedFilter">The requested filter.</param>
        /// <returns>True if material properties need to be filtered.</returns>
        public static bool FilterMaterialProperties(FilterDataColl requestedFilter)
        {
            // The all-empty filter marks "no selection". Its presence in the request switches
            // filtering off, just like the preference being off or a null request.
            FilterData filter = new FilterData(string.Empty, string.Empty, string.Empty);
            if (!Melmedex.EngineeringData.Core.Preference.Instance.EnableFilterForAnalysisSystem ||
                requestedFilter == null ||
                requestedFilter.ContainsKey(filter))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Utility function to convert requested filter to 
        /// supported qualifiers.
        /// </summary>
        /// <param name="requestedFilter">The current filter set by the user.</param>
        /// <param name="listSupported">A dictionary that stores the full filter.</param>
        /// The Key is the internal name of the Material property,
        /// and the Value is the list of supported Qualifiers for that Material property.
        private static void GetSupportedMaterialProperties(FilterDataColl requestedFilter, out Dictionary<string, List<Dictionary<string, string>>> listSupported)
        {
            // One lock covers both the cache lookup and the solver service calls, so concurrent
            // first requests for the same filter wait here instead of querying twice.
            lock (_classLock)
            {

                // The cache is keyed by FilterDataColl equality, which compares only keys. Any
                // collection with the same filters reuses the stored result object, and that
                // object is shared with every caller.
                if (_supportedProperties.ContainsKey(requestedFilter))
                {
                    listSupported = _supportedProperties[requestedFilter];
                    return;
                }

                listSupported = new Dictionary<string, List<Dictionary<string, string>>>();

                try
                {
                    ISolverManager adapter = SolverManagerClient.Instance;
                    foreach (KeyValuePair<FilterData, FilterData> item in requestedFilter)
                    {
                        string solver = item.Key.Solver;
                        // The solver service expects different names for these two solvers:
                        // "MELMEDEX" is sent as "MELMEDEX2" and "LSDYNA" as "LS-DYNA".
                        if (solver == "MELMEDEX")
                        {
                            solver += "2";

                        }
                        if (solver == "LSDYNA")
                        {
                            solver = "LS-DYNA";
                        }
                        SolverPhysics phys = SolverManagerUtil.GetSolverPhysicsFromPhysicsTypeString(item.Key.Physics);
                        SolverDomain dom = SolverManagerUtil.GetSolverDomainTypeFromAnalysisTypeString(item.Key.Analysis);

                        // "Any" or an empty name becomes the wildcard "*", so all solvers are
                        // queried.
                        if (solver == "Any" || string.IsNullOrEmpty(solver))
                        { solver = "*"; }

                        IEnumerable<MetaProperty> supportedProps = adapter.GetSupportedProperties(
                            "Material Properties", solver, phys, dom);

                        // Results from several filters merge by property name. The qualifier sets
                        // of a name returned for two filters are concatenated, and duplicates are
                        // kept.
                        foreach (MetaProperty meta in supportedProps)
                        {
                            List<Dictionary<string, string>> listUnits = new List<Dictionary<string, string>>();
                            string qualifiers;
                            bool hasQualifiers = meta.Attributes.TryGetValue("Qualifiers", out qualifiers);
                            if (hasQualifiers)
                            {
                                // The format is "key:value:key:value" for each set, with sets
                                // separated by ",". For example, "Behavior:Isotropic,Definition
                                // Method:Secant" gives two dictionaries, {Behavior=Isotropic} and
                                // {Definition=Secant}.
                                string[] unitSets = qualifiers.Split(new char[]
                                { ',' });

                                foreach (string aunitset in unitSets)
                                {
                                    // convert to dict
                                    Dictionary<string, string> dicUnit = new Dictionary<string, string>();
                                    string[] props = aunitset.Split(new char[] { ':' });
                                    for (int i = 0; i < props.Length; i += 2)
                                    {
                                        string key = props[i];
                                        // "Definition Method" is renamed to "Definition" so it
                                        // matches the qualifier name compared in
                                        // IsSupportedMaterialProperty.
                                        if (props[i] == "Definition Method")
                                        {
                                            key = "Definition";
                                        }
                                        // An odd number of ':' parts, or a key repeated within one
                                        // set, throws here. The catch below then empties the whole
                                        // result.
                                        dicUnit.Add(key, props[i + 1]);
                                    }
                                    // add the new Unit to the set
                                    listUnits.Add(dicUnit);
                                }
                            }

                            // The indexer throws if "Name" is missing, which also ends in the
                            // catch below.
                            string name = meta.Attributes["Name"];

                            if (listSupported.ContainsKey(name))
                            {
                                listSupported[name].AddRange(listUnits);
                            }
                            else
                            {
                                listSupported.Add(name, listUnits);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // can't do much better at the place we are now.
                    listSupported.Clear();
                    return;
                }

                // This guard keeps the add from throwing.
                if (!(_supportedProperties.ContainsKey(requestedFilter)))
                {
                    _supportedProperties.Add(requestedFilter, listSupported);
                }
            } // lock
        }

        /// <summary>
        /// Utility function to determine if material property is currently supported.
        /// </summary>
        /// <param name="requestedFilter">The requested filter.</param>
        /// <param name="selectedMaterial">The currently selected material if available.</param>
        /// <param name="materialPropertyName">The internal name of the material property to check/</param>
        /// <param name="qualifierColl"> The set of qualifiers for a specific Material Property.</param>
        /// <returns>True if the material property is supported, false if it is not.</returns>
        public static bool IsSupportedMaterialProperty(FilterDataColl requestedFilter, IMaterial selectedMaterial, string materialPropertyName, IQualifierColl qualifierColl)
        {
            // When filtering is off, every property is offered.
            if (!FilterMaterialProperties(requestedFilter))
            {
                return true;
            }

            // Properties carrying a "UserMat" qualifier always pass, without consulting the solver
            // data.
            if (qualifierColl.GetByName("UserMat") != null)
            {
                return true;
            }

            if (materialPropertyName == "Field Variable Default Values")
            {
                return true;    // We want to allow field values to be added but we don't know the solve types of the material.
            }

            // re-terminoloy things to make more readable
            bool supported = false;

            // we get everything here, then filter it down.
            Dictionary<string, List<Dictionary<string, string>>> listSupported = null;
            FilterInformation.GetSupportedMaterialProperties(requestedFilter, out listSupported);

            // An empty result, whether from no data or from a failed lookup, allows everything. A
            // property that is not listed while other properties are listed stays unsupported.
            if (listSupported.Count == 0)
            {
                // no information available, allow everything
                supported = true;
            }
            else if (listSupported.ContainsKey(materialPropertyName))
            {
                // A listed property with no qualifier sets is supported for any qualifiers.
                if (listSupported[materialPropertyName].Count == 0)
                {
                    supported = true;
                }
                else
                {
                    // The property passes if any one set matches. Within a set, every relevant
                    // qualifier must match its value exactly.
                    foreach (Dictionary<string, string> curSet in listSupported[materialPropertyName])
                    {
                        bool thisBehaviorSupported = true;
                        // for this dictionary to be used, every value much match.
                        // go through all the qualifiers we know can have values for this property and check the values
                        foreach (Melviren.TabularData.IQualifier iqual in qualifierColl)
                        {
                            if (QualifierCollClass.ShouldIgnoreQualifier(iqual, true))
                            {
                                continue;
                            }

                            // Only qualifiers without QualificationOptions are checked. Qualifiers
                            // that have options never cause a mismatch.
                            if (iqual.QualificationOptions == null || iqual.QualificationOptions.Count <= 0)
                            {
                                // A qualifier is skipped only when all three hold: it is absent
                                // from the set, its value is empty, and it is "Definition" or
                                // "Behavior". Any other qualifier must appear in the set with an
                                // equal value.
                                if (curSet.ContainsKey(iqual.Name) || !string.IsNullOrEmpty(iqual.Qualification) || (iqual.Name != "Definition" && iqual.Name != "Behavior"))
                                {
                                    if (curSet.ContainsKey(iqual.Name))
                                    {
                                        string value = string.Empty;
                                        curSet.TryGetValue(iqual.Name, out value);
                                        if (iqual.Qualification == value)
                                        {
                                            continue; // no failure here, keep going on in the foreach loop
                                        }
                                        else
                                        {
                                            thisBehaviorSupported = false;
                                            break;  // unit mismatch
                                        }
                                    }
                                    else
                                    {
                                        thisBehaviorSupported = false;
                                        break;  // we do not pass this filter list.
                                    }
                                }
                            }
                        } // end foreach

                        if (thisBehaviorSupported)
                        {
                            supported = true;
                            break;  // we don't need to look at other sets, we found a match.
                        }
                    }  // end foreach
                } // end else
            }  // end else


            // A solver-level pass can still be vetoed by the ply-type rules. A solver-level fail
            // is final.
            if (supported)
            {
                // we still have this up in the air for special cases.
                supported = IsSupportedMaterialProperty(selectedMaterial, materialPropertyName, qualifierColl);
            }

            return supported;
        }

        /// <summary>
        /// Extra gating needed for complex rules.
        /// </summary>
        /// <param name="selectedMaterial">The currently selected material if available.</param> 
        /// <param name="materialPropertyName">The internal name of the material property to check/</param>
        /// <param name="qualifierColl">The set of qualifiers for a specific Material Property.</param>
        /// <returns>True if the material property is supported, false if it is not.</returns>
        private static bool IsSupportedMaterialProperty(IMaterial selectedMaterial, string materialPropertyName, IQualifierColl qualifierColl)
        {
            // Without a material there is no ply type, so no extra rule applies.
            if (selectedMaterial == null)
            {
                return true; // this method exists becuase of existing support for material datasource export in Workbench.
            }

            // gating to hide certain properties based on the ply type.

            IMaterialProperty plyTypeProperty = selectedMaterial.GetPropertyByType("Ply Type");
            if (plyTypeProperty != null)
            {
                // Each key's fourth argument is the qualifier string built from a definition and a
                // behavior. Comparison below ignores qualification options.
                MaterialPropertyKey ELASTICITY_ISO = new MaterialPropertyKey("Elasticity", String.Empty, String.Empty, Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl(String.Empty, "Isotropic").ToString());
                MaterialPropertyKey ELASTICITY_ORTHOTROPIC_KEY = new MaterialPropertyKey("Elasticity", String.Empty, String.Empty, Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl(String.Empty, "Orthotropic").ToString());
                MaterialPropertyKey ELASTICITY_ANISOTROPIC_KEY = new MaterialPropertyKey("Elasticity", String.Empty, String.Empty, Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl(String.Empty, "Anisotropic").ToString());
                MaterialPropertyKey COEFFTHERMALEXP_SECANT_ISOTROPIC_KEY = new MaterialPropertyKey("Coefficient of Thermal Expansion", String.Empty, String.Empty, Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl("Secant", "Isotropic").ToString());
                MaterialPropertyKey COEFFTHERMALEXP_SECANT_ORTHOTROPIC_KEY = new MaterialPropertyKey("Coefficient of Thermal Expansion", String.Empty, String.Empty, Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl("Secant", "Orthotropic").ToString());
                MaterialPropertyKey COEFFTHERMALEXP_INSTANTANEOUS_ISOTROPIC_KEY = new MaterialPropertyKey("Coefficient of Thermal Expansion", String.Empty, String.Empty, Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl("Instantaneous", "Isotropic").ToString());
                MaterialPropertyKey COEFFTHERMALEXP_INSTANTANEOUS_ORTHOTROPIC_KEY = new MaterialPropertyKey("Coefficient of Thermal Expansion", String.Empty, String.Empty, Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl("Instantaneous", "Orthotropic").ToString());

                MaterialPropertyKey STRAINLIMITS_ISOTROPIC_KEY = new MaterialPropertyKey("Strain Limits", String.Empty, String.Empty, Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl(String.Empty, "Isotropic").ToString());
                MaterialPropertyKey STRAINLIMITS_ORTHOTROPIC_KEY = new MaterialPropertyKey("Strain Limits", String.Empty, String.Empty, Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl(String.Empty, "Orthotropic").ToString());
                MaterialPropertyKey STRESSLIMITS_ORTHOTROPIC_KEY = new MaterialPropertyKey("Stress Limits", String.Empty, String.Empty, Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl(String.Empty, "Orthotropic").ToString());
                MaterialPropertyKey TENSILEYIELD_KEY = new MaterialPropertyKey("Tensile Yield Strength", String.Empty, String.Empty, null);
                MaterialPropertyKey COMPRESSIVEYIELD_KEY = new MaterialPropertyKey("Compressive Yield Strength", String.Empty, String.Empty, null);
                MaterialPropertyKey TENSILEULTIMATE_KEY = new MaterialPropertyKey("Tensile Ultimate Strength", String.Empty, String.Empty, null);
                MaterialPropertyKey COMPRESSIVEULTIMATE_KEY = new MaterialPropertyKey("Compressive Ultimate Strength", String.Empty, String.Empty, null);
                MaterialPropertyKey PUCKCONSTANTS_KEY = new MaterialPropertyKey("Puck Constants", String.Empty, String.Empty, null);
                MaterialPropertyKey ADDITIONALPUCKCONSTANTS_KEY = new MaterialPropertyKey("Additional Puck Constants", String.Empty, String.Empty, null);
                MaterialPropertyKey TSAIWUCONSTANTS_KEY = new MaterialPropertyKey("Tsai-Wu Constants", String.Empty, String.Empty, null);
                MaterialPropertyKey LaRC0304CONSTANTS_KEY = new MaterialPropertyKey("LaRc03/04 Constants", string.Empty, string.Empty, null);
                // This builds the qualifier string for the upper woven Puck key: "Data Set" plus
                // "Data Set Information". The lower key has no qualifiers.
                QualifierCollClass qualColl  = new QualifierCollClass();
                var qual = ((GenericCollectionImpl<Melviren.TabularData.IQualifier>)qualColl).AddNew();
                (qual as QualifierClass).Name = "Data Set";
                (qual as QualifierClass).Qualification = "int";
                var qual2 = ((GenericCollectionImpl<Melviren.TabularData.IQualifier>)qualColl).AddNew();
                (qual2 as QualifierClass).Name = "Data Set Information";
                (qual2 as QualifierClass).Qualification = "minOccurrences::2$$maxOccurrences::2$$Name::Unidirectional";

                MaterialPropertyKey WOVEN_SPEC_PUCK_UPPER_KEY = new MaterialPropertyKey("Woven Specification for Puck", String.Empty, String.Empty, qualColl.ToString());

                MaterialPropertyKey WOVEN_SPEC_PUCK_LOWER_KEY = new MaterialPropertyKey("Woven Specification for Puck", String.Empty, String.Empty, null);

                // Each ply type maps to the property variants it hides. A type missing from this
                // table hides nothing.
                Dictionary<string, List<MaterialPropertyKey>> fields = new Dictionary<string, List<MaterialPropertyKey>>() {
                {"REGULAR", new List<MaterialPropertyKey>(){ELASTICITY_ISO, ELASTICITY_ANISOTROPIC_KEY, COEFFTHERMALEXP_SECANT_ISOTROPIC_KEY, COEFFTHERMALEXP_INSTANTANEOUS_ISOTROPIC_KEY, TENSILEYIELD_KEY, COMPRESSIVEYIELD_KEY, TENSILEULTIMATE_KEY, COMPRESSIVEULTIMATE_KEY, STRAINLIMITS_ISOTROPIC_KEY, WOVEN_SPEC_PUCK_UPPER_KEY, WOVEN_SPEC_PUCK_LOWER_KEY}},
                {"WOVEN", new List<MaterialPropertyKey>(){ELASTICITY_ISO, ELASTICITY_ANISOTROPIC_KEY, COEFFTHERMALEXP_SECANT_ISOTROPIC_KEY, COEFFTHERMALEXP_INSTANTANEOUS_ISOTROPIC_KEY, TENSILEYIELD_KEY, COMPRESSIVEYIELD_KEY, TENSILEULTIMATE_KEY, COMPRESSIVEULTIMATE_KEY, STRAINLIMITS_ISOTROPIC_KEY, PUCKCONSTANTS_KEY, ADDITIONALPUCKCONSTANTS_KEY}},
                {"ISOTROPIC", new List<MaterialPropertyKey>(){ELASTICITY_ORTHOTROPIC_KEY, ELASTICITY_ANISOTROPIC_KEY, COEFFTHERMALEXP_SECANT_ORTHOTROPIC_KEY, COEFFTHERMALEXP_INSTANTANEOUS_ORTHOTROPIC_KEY, STRAINLIMITS_ORTHOTROPIC_KEY, STRESSLIMITS_ORTHOTROPIC_KEY, TSAIWUCONSTANTS_KEY, LaRC0304CONSTANTS_KEY, WOVEN_SPEC_PUCK_UPPER_KEY, WOVEN_SPEC_PUCK_LOWER_KEY, PUCKCONSTANTS_KEY, ADDITIONALPUCKCONSTANTS_KEY}},
                {"ISOTROPIC HOMOGENEOUS CORE", new List<MaterialPropertyKey>(){ELASTICITY_ORTHOTROPIC_KEY, ELASTICITY_ANISOTROPIC_KEY, COEFFTHERMALEXP_SECANT_ORTHOTROPIC_KEY, COEFFTHERMALEXP_INSTANTANEOUS_ORTHOTROPIC_KEY, STRAINLIMITS_ORTHOTROPIC_KEY, STRESSLIMITS_ORTHOTROPIC_KEY, TSAIWUCONSTANTS_KEY, LaRC0304CONSTANTS_KEY, WOVEN_SPEC_PUCK_UPPER_KEY, WOVEN_SPEC_PUCK_LOWER_KEY, PUCKCONSTANTS_KEY, ADDITIONALPUCKCONSTANTS_KEY}},
                {"ORTHOTROPIC HOMOGENEOUS CORE", new List<MaterialPropertyKey>(){ELASTICITY_ISO, ELASTICITY_ANISOTROPIC_KEY, COEFFTHERMALEXP_SECANT_ISOTROPIC_KEY, COEFFTHERMALEXP_INSTANTANEOUS_ISOTROPIC_KEY, TENSILEYIELD_KEY, COMPRESSIVEYIELD_KEY, TENSILEULTIMATE_KEY, COMPRESSIVEULTIMATE_KEY, STRAINLIMITS_ISOTROPIC_KEY, TSAIWUCONSTANTS_KEY, LaRC0304CONSTANTS_KEY, WOVEN_SPEC_PUCK_UPPER_KEY, WOVEN_SPEC_PUCK_LOWER_KEY, PUCKCONSTANTS_KEY, ADDITIONALPUCKCONSTANTS_KEY}},
                {"HONEYCOMB CORE", new List<MaterialPropertyKey>(){ELASTICITY_ISO, ELASTICITY_ANISOTROPIC_KEY, COEFFTHERMALEXP_SECANT_ISOTROPIC_KEY, COEFFTHERMALEXP_INSTANTANEOUS_ISOTROPIC_KEY, TENSILEYIELD_KEY, COMPRESSIVEYIELD_KEY, TENSILEULTIMATE_KEY, COMPRESSIVEULTIMATE_KEY, STRAINLIMITS_ISOTROPIC_KEY, TSAIWUCONSTANTS_KEY, LaRC0304CONSTANTS_KEY, WOVEN_SPEC_PUCK_UPPER_KEY, WOVEN_SPEC_PUCK_LOWER_KEY, PUCKCONSTANTS_KEY, ADDITIONALPUCKCONSTANTS_KEY}}};

                // Both the property type and the data type are looked up as "Ply Type".
                IMaterialPropertyData propData = plyTypeProperty.GetMaterialPropertyDataByType("Ply Type", string.Empty, string.Empty);
                if (propData != null)
                {
                    Melviren.TabularData.IQualifier qual3 = propData.GetQualifierByName("Type");
                    if (qual3 == null)
                    {
                        // in rare cases SolverManager is not in sync with the material database and no filtering takes place
                        return true;
                    }

                    List<MaterialPropertyKey> lstProperties;
                    // The lookup uses the upper-cased value, so "Woven" and "WOVEN" both select
                    // the WOVEN list.
                    if (fields.TryGetValue(qual3.Qualification.ToUpper(), out lstProperties))
                    {
                        // The candidate property is rebuilt as a key with the caller's qualifiers
                        // so it can be compared with the hidden list.
                        MaterialPropertyKey propertyKey = new MaterialPropertyKey(materialPropertyName, string.Empty, string.Empty, qualifierColl.ToString());

                        if (lstProperties.Find(key => key.EqualsWithoutQualificationOption(propertyKey)) != null)
                        {
                            // A match means this ply type hides the property.
                            return false;
                        }
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Class to set/get container filter via filter dictionary.
        /// </summary>
        /// <param name="container">The data source to store the filter for.</param>
        /// <param name="filter">The filter to store for the data source.</param>
        public static void SetContainerFilter(DataContainerReference container, FilterDataColl filter)
        {
            lock (_classLock)
            {
                // This replaces any existing entry, so the last filter set for a data source wins.
                if (_ContainerFilterDict.ContainsKey(container))
                {
                    _ContainerFilterDict.Remove(container);
                }
                _ContainerFilterDict.Add(container, filter);
            }
        }

        /// <summary>
        /// Remove the filter info associated with this data source, because 
        /// the data source has been closed.
        /// </summary>
        /// <param name="container">The data source to remove.</param>
        public static void RemoveContainerFilter(DataContainerReference container)
        {
            lock (_classLock)
            {
                // Removing an unknown data source does nothing.
                if (_ContainerFilterDict.ContainsKey(container))
                {
                    _ContainerFilterDict.Remove(container);
                }
            }
        }

        /// <summary>
        /// Get filter information of a data source.
        /// </summary>
        /// <param name="container">The data source to get.</param>
        /// <returns>The filter of the data source, or null if there is none.</returns>
        public static FilterDataColl GetContainerFilter(DataContainerReference container)
        {
            lock (_classLock)
            {
                FilterDataColl filter = null;
                {
                    // A null return means no filter has been stored for this data source.
                    if (_ContainerFilterDict.ContainsKey(container))
                    {
                        _ContainerFilterDict.TryGetValue(container, out filter);
                    }
                }
                return filter;
            }
        }

            /// <summary>
            /// Application wide current filter state, for example,
            /// this flag is turned on/off in MB when the project tree
            /// element is selected or not.
            /// </summary>
        static FilterDataColl _activeStateFilter = new FilterDataColl();

        /// <summary>
        /// The list of external data connectors that are bi-directionally related.
        /// </summary>
        static List<string> _relationshipTargets = new List<string>();

        /// <summary>
        /// Application wide current active toolbox,
        /// for situation that a few external data connectors
        /// are instantiated, and user is double clicking
        /// external data cell, this filter is active filter
        /// per external data connector.
        /// </summary>
        static FilterData _activeToolboxFilter = new FilterData(string.Empty, string.Empty, string.Empty);

        /// <summary>
        /// Application wide current data source,
        /// for situation that a few data sources
        /// are instantiated, and user is double clicking
        /// external data connector's cell, this filter is
        /// active filter per data source.
        /// </summary>
        static FilterDataColl _activeContainerFilter = new FilterDataColl();

        /// <summary>
        /// A dict to store multiple sets of prepared supported filters.
        /// The Key is the effective filter, and the value is the set
        /// of supported Qualifiers for this filter.  This is used to avoid
        /// Batching multiple calls to SolverManager for the same requested filters.
        /// When a requested filter has been used once, we can simply return the results.
        /// </summary>
        static Dictionary < FilterDataColl, Dictionary<string, List<Dictionary<string, string>>> > _supportedProperties = 
            new Dictionary< FilterDataColl, Dictionary<string, List<Dictionary<string, string>>> >();

        /// <summary>
        /// A dictionary to store multiple sets of Active ContainerFilter 
        /// to all data sources available. 
        /// The key is DataContainerReference for each data source,
        /// and value is data source filter.
        /// </summary>
        static Dictionary<DataContainerReference, FilterDataColl> _ContainerFilterDict = 
        new Dictionary<DataContainerReference, FilterDataColl>();

        /// <summary>
        /// Lock to protect all static variables.
        /// </summary>
        static readonly object _classLock = new object();
    }
}
