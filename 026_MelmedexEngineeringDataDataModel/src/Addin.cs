/*
 * Keeps process-wide registries that map the numeric IDs of materials, properties, property data
 * and variables to their data references. It also keeps a table of parent relations between data
 * references and, for each reference, the field variables grouped by type name. As the add-in
 * entry point it registers commands, translations, plug-ins and templates on load. Every registry
 * is a static dictionary guarded by ClassLock, and the methods here hold that lock for each read
 * or change. Field variables added under a reference are copied up to each ancestor in the parent
 * table, both when added and when a parent relation is recorded later, and removal walks the same
 * chain upward.
 */
using System.Collections.Generic;

using Melmedex.Core.Addins;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

using Melmedex.Utilities.Collections;
using System;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Static members are shared by every instance and live for the whole process; Unload does not
    /// clear them.
    /// </summary>
    public class Addin : AddinBase
    {
        #region IAddinBackwardCompatibilitySupport Members

        /// <summary>
        /// Keyed by the adapted material's ID and filled by AddDataReference, so the lookup by ID
        /// and the lookup by IMaterial read the same entry.
        /// </summary>
        private static Dictionary<uint, DataReference> materialDict = new Dictionary<uint, DataReference>();
		private static Dictionary<uint, DataReference> materialPropertyDict = new Dictionary<uint, DataReference>();
        private static Dictionary<uint, DataReference> materialPropertyDataDict = new Dictionary<uint, DataReference>();
        private static Dictionary<uint, DataReference> materialVariableDict = new Dictionary<uint, DataReference>();
        /// <summary>
        /// The outer key is a container's data reference and the inner key a field variable type
        /// name. Each FieldVariableDataObject collects every field variable of one type under that
        /// container, and under its ancestors through propagation.
        /// </summary>
        private static readonly Dictionary<DataReference, Dictionary<string, FieldVariableDataObject>> fieldVariableDict = new Dictionary<DataReference, Dictionary<string, FieldVariableDataObject>>();
        /// <summary>
        /// Hands out the live dictionary itself, so callers that touch it should hold ClassLock as
        /// the methods here do.
        /// </summary>
        public static Dictionary<DataReference, Dictionary<string, FieldVariableDataObject>> FieldVariableDict
        {
            get { return fieldVariableDict; } 
        }
        
        /// <summary>
        /// One lock covers all registries. Monitor locks are reentrant, which lets
        /// AddFieldVariableDataReference recurse and AddParentRelation call it while the lock is
        /// already held.
        /// </summary>
        public static readonly object ClassLock = new object();

        public static bool RemoveMaterialDataReference(uint matId)
        {
            lock (ClassLock)
            {
                return materialDict.Remove(matId);
            }
        }

        public static bool RemovePropertyDataReference(uint propId)
        {
            lock (ClassLock)
            {
                return materialPropertyDict.Remove(propId);
            }
        }

        public static bool RemovePropertyDataDataReference(uint propDataId)
        {
            lock (ClassLock)
            {
                return materialPropertyDataDict.Remove(propDataId);
            }
        }

        public static bool RemoveVariableDataReference(uint varId)
        {
            lock (ClassLock)
            {
                return materialVariableDict.Remove(varId);
            }
        }

        public static bool RemoveFieldVariableReference(DataReference objectReference)
        {
            lock (ClassLock)
            {
                // Returns true when the key was absent and also when it was removed, so under the
                // lock the result is never false.
                return !FieldVariableDict.ContainsKey(objectReference) || FieldVariableDict.Remove(objectReference);
            }
        }

        /// <summary>
        /// Picks the registry by the reference's Type string, casts the data object to the matching
        /// adapter type and uses the adapted object's ID as key. Registering an ID a second time
        /// throws ArgumentException and keeps the first entry. Unlisted types are ignored and still
        /// return true, so the result is true whenever nothing is thrown.
        /// </summary>
        public static bool AddDataReference(DataObject dataObj)
        {
            lock (ClassLock)
            {
                DataReference dataRef = dataObj.GetDataReference();
                uint id;
                switch (dataRef.Type)
                {
                    case "Material":
                        id = ((MaterialDataObject) dataObj).AdaptedObject.ID;
                        if (materialDict.ContainsKey(id))
                        {
                            throw new ArgumentException("DataReference already exists for Material " + dataRef.Name);
                        }
                        materialDict[id] = dataRef;
                        break;

                    case "MaterialProperty":
                        id = ((MaterialPropertyDataObject) dataObj).AdaptedObject.ID;
                        if (materialPropertyDict.ContainsKey(id))
                        {
                            throw new ArgumentException("DataReference already exists for Property " + dataRef.Name);
                        }
                        // Property and property-data entries also store the reference on the
                        // adapted object; material and variable entries do not.
                        materialPropertyDict[id] = dataRef;
                        ((MaterialPropertyDataObject) dataObj).AdaptedObject.DataReference = dataRef;
                        break;

                    case "MaterialPropertyData":
                        id = ((VariableTableDataObject) dataObj).AdaptedObject.ID;
                        if (materialPropertyDataDict.ContainsKey(id))
                        {
                            throw new ArgumentException("DataReference already exists for PropertyData " + dataRef.Name);
                        }
                        materialPropertyDataDict[id] = dataRef;
                        // The reference is set on the table only if it also implements
                        // IMaterialPropertyData; otherwise only the registry entry is made.
                        IMaterialPropertyData table = ((VariableTableDataObject) dataObj).AdaptedObject as IMaterialPropertyData;
                        if (table != null)
                            table.DataReference = dataRef;
                        break;

                    case "MaterialVariable":
                        id = ((VariableDataObject) dataObj).AdaptedObject.ID;
                        if (materialVariableDict.ContainsKey(id))
                        {
                            throw new ArgumentException("DataReference already exists for Variable " + dataRef.Name);
                        }
                        materialVariableDict[id] = dataRef;
                        break;
              
                    default:

                        return true;
                }
                return true;
            }
        }

        /// <summary>
        /// Counts distinct type names across live containers. If container A holds T1 and T2 and
        /// container B holds T2, the result is 2. Entries whose reference is null or no longer
        /// alive are skipped but left in place.
        /// </summary>
        public static int FieldVariableCount()
        {
            lock (ClassLock)
            {
                Set<string> names = new Set<string>();
                foreach (KeyValuePair<DataReference, Dictionary<string, FieldVariableDataObject>> keyValuePair in fieldVariableDict)
                {
                    if (keyValuePair.Key != null && keyValuePair.Key.IsAlive)
                    {
                        // Just the variables for that container.
                        foreach (string typeName in keyValuePair.Value.Keys)
                        {
                            names.Add(typeName);
                        }
                    }
                    
                }
                return names.Count;
            }
        }

        /// <summary>
        /// Starts at the reference registered for the variable's ID and climbs the parent chain,
        /// removing the variable from each level's data object of its type name. The walk stops at
        /// the first reference that is null, not alive or without a field variable entry. A type
        /// entry is dropped only when RemoveData reports success, and a container's whole entry is
        /// dropped once its type table is empty.
        /// </summary>
        public static void RemoveFieldVariable(FieldVariableClass fieldVariable)
        {
            lock (ClassLock)
            {
                DataReference containerDataReference = GetVariableDataReference(fieldVariable);
                while (containerDataReference != null && containerDataReference.IsAlive)
                {
                    if (!fieldVariableDict.TryGetValue(containerDataReference, out Dictionary<string, FieldVariableDataObject> dict))
                    {
                        break;
                    }
                    if (dict.TryGetValue(fieldVariable.TypeName, out FieldVariableDataObject dataObject) && dataObject.AdaptedObject.RemoveData(fieldVariable))
                    {
                        // The lookup and the removal both use TypeName.
                        dict.Remove(fieldVariable.TypeName);
                    }
                    if (dict.Count == 0)
                    {
                        fieldVariableDict.Remove(containerDataReference);
                    }
                    // A null parent ends the loop at the root of the chain.
                    containerDataReference = GetParentRelation(containerDataReference);
                }
            }
        }

        /// <summary>
        /// Gets the FieldVariableDataObject of a given name contained in a given DataReference.
        /// </summary>
        /// <param name="reference">The DataReference to look in.</param>
        /// <param name="name">The name of the FieldVariable.</param>
        /// <returns>The FieldVariableDataObject if it exists, otherwise null.</returns>
        public static FieldVariableDataObject GetFieldVariableDataObject(DataReference reference, string name)
        {
            lock (ClassLock)
            {
                // A reference with no field variables at all yields null before the name is
                // checked.
                if (!fieldVariableDict.TryGetValue(reference, out Dictionary<string, FieldVariableDataObject> dict))
                {
                    return null;
                }
                return !dict.TryGetValue(name, out FieldVariableDataObject dataObj) ? null : dataObj;
            }
        }

        /// <summary>
        /// Adds the variable under the given reference, then recurses with the recorded parent
        /// until a reference has no parent, so every ancestor ends up holding it. The same
        /// container is passed at each level, so data objects created for ancestors also belong to
        /// it.
        /// </summary>
        public static void AddFieldVariableDataReference(DataReference dataReference, FieldVariableClass fieldVariable, DataObjectContainer container)
        {
            lock (ClassLock)
            {
                if (container.ContainerReference.Type.Contains("ignore:")) // Prevents a container reference from getting hold of a field variable reference.
                {
                    return;
                }
                if (!fieldVariableDict.TryGetValue(dataReference, out Dictionary<string, FieldVariableDataObject> dict))
                {
                    // The type table for a reference is created on first use.
                    fieldVariableDict[dataReference] = dict = new Dictionary<string, FieldVariableDataObject>();
                }
                if (!dict.TryGetValue(fieldVariable.TypeName, out FieldVariableDataObject dataObject))
                {
                    // The first variable of a type name creates its data object with a new
                    // FieldVariableManager; later variables of that name join it.
                    dataObject = new FieldVariableDataObject(fieldVariable.TypeName, new FieldVariableManager(), container);
                    dict.Add(fieldVariable.TypeName, dataObject);
                }
                dataObject.AdaptedObject.AddData(fieldVariable);
                // A reference with no recorded parent ends the recursion.
                if (!parentDict.TryGetValue(dataReference, out DataReference parent))
                {
                    return;
                }
                AddFieldVariableDataReference(parent, fieldVariable, container);
            }
        }

        /// <summary>
        /// Lookups return null for unknown IDs. The check and the read happen under one hold of the
        /// lock, so no removal can come between them.
        /// </summary>
        public static DataReference GetMaterialDataReference(uint matId)
        {
            lock (ClassLock)
            {
                if (materialDict.ContainsKey(matId))
                    return materialDict[matId];
                return null;
            }
        }

        public static DataReference GetMaterialDataReference(IMaterial material)
        {
            lock (ClassLock)
            {
                if (materialDict.ContainsKey(material.ID))
                {
                    return materialDict[material.ID];
                }
                return null;
            }
        }

        public static DataReference GetPropertyDataReference(IMaterialProperty property)
        {
            lock (ClassLock)
            {
                if (materialPropertyDict.ContainsKey(property.ID))
                    return materialPropertyDict[property.ID];
                return null;
            }
        }

        public static DataReference GetPropertyDataReference(uint index)
        {
            lock (ClassLock)
            {
                if (materialPropertyDict.ContainsKey(index))
                    return materialPropertyDict[index];
                return null;
            }
        }

        /// <summary>
        /// The Has methods only test whether an ID is present and return no reference.
        /// </summary>
        public static bool HasPropertyDataReference(uint index)
        {
            lock (ClassLock)
            {
                return materialPropertyDict.ContainsKey(index);
            }
        }

        public static DataReference GetPropertyDataDataReference(IVariableTable propData)
        {
            lock (ClassLock)
            {
                if (materialPropertyDataDict.ContainsKey(propData.ID))
                    return materialPropertyDataDict[propData.ID];
                return null;
            }
        }

        public static DataReference GetPropertyDataDataReference(uint index)
        {
            lock (ClassLock)
            {
                if (materialPropertyDataDict.ContainsKey(index))
                    return materialPropertyDataDict[index];
                return null;
            }
        }

        public static bool HasVariableDataReference(uint index)
        {
            lock (ClassLock)
            {
                return materialVariableDict.ContainsKey(index);
            }
        }

        public static DataReference GetVariableDataReference(IDataVariable var)
        {
            lock (ClassLock)
            {
                if (materialVariableDict.ContainsKey(var.ID))
                    return materialVariableDict[var.ID];
                return null;
            }
        }

        public static DataReference GetVariableDataReference(uint index)
        {
            lock (ClassLock)
            {
                if (materialVariableDict.ContainsKey(index))
                    return materialVariableDict[index];
                return null;
            }
        }

        /// <summary>
        /// Maps each child reference to one parent; GetParentRelation and
        /// AddFieldVariableDataReference read it to walk upward.
        /// </summary>
        private static Dictionary<DataReference, DataReference> parentDict = new Dictionary<DataReference, DataReference>();
        /// <summary>
        /// Records the parent, then copies every field variable already held under the child to the
        /// parent and, through the recursion, to the parent's ancestors. Entries already copied to
        /// an earlier parent stay there.
        /// </summary>
        public static void AddParentRelation(DataReference child, DataReference parent)
        {
            lock(ClassLock)
            {
                // The latest parent registered for a child is the one recorded.
                parentDict[child] = parent;

                // A child with no field variables yet only gets the relation; variables added to
                // it later reach the parent through AddFieldVariableDataReference.
                if (FieldVariableDict.TryGetValue(child, out Dictionary<string, FieldVariableDataObject> dict))
                {
                    foreach (KeyValuePair<string, FieldVariableDataObject> data in dict)
                    {
                        foreach (FieldVariableClass fieldVariable in data.Value.AdaptedObject.FieldVariables)
                        {
                            AddFieldVariableDataReference(parent, fieldVariable, data.Value.Container);
                        }
                    }
                }
            }
        }

        public static DataReference GetParentRelation(DataReference child)
        {
            lock (ClassLock)
            {
                if (parentDict.ContainsKey(child))
                    return parentDict[child];
                else
                    return null;
            }
        }

        /// <summary>
        /// Only the relation is removed; field variables already copied to the parent remain under
        /// it.
        /// </summary>
        public static bool RemoveParentRelation(DataReference child)
        {
            lock (ClassLock)
            {
                return parentDict.Remove(child);
            }
        }
        #endregion

        /// <summary>
        /// Runs in order: commands from this assembly, translations, plug-ins from the config file,
        /// command-side initialization, then templates. Templates load only when
        /// EngDataCellTemplate is not yet in the repository, so a second Load does not register
        /// them again.
        /// </summary>
        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAllFromExecutingAssembly();
            TranslationFile.LoadTranslation("Addins/EngineeringData");
            RegisterPlugins();
            Commands.Addin.Initialize();
            // The Engineering Data system and its cell (the command assembly's templates).
            if (!context.TemplateRepository.ComponentTemplates.ContainsKey("EngDataCellTemplate"))
                Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context,
                    System.IO.Path.Combine(Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/EngineeringData"), "EngineeringDataTemplates.xml"));
        }

        /// <summary>Whether the chart plug-ins are registered: the graphing manager is one a process.</summary>
        private static bool chartPluginsRegistered;

        /// <summary>
        /// Registers the plug-ins that EngineeringData.config (beside this assembly) lists, by assembly file and class
        /// name: the curve-fit engines under CurveFit, for the property type and definition of each entry, and the chart
        /// plug-ins under Graphing, asked in that order (each once a process).
        /// </summary>
        private static void RegisterPlugins()
        {
            // The config file and the plug-in assemblies are both looked up in this assembly's
            // directory. Without the config file nothing is registered.
            string directory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string configFile = System.IO.Path.Combine(directory, "EngineeringData.config");
            if (!System.IO.File.Exists(configFile))
                return;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // A null XmlResolver stops the loader from fetching external resources, such as DTDs,
            // that the file references.
            doc.XmlResolver = null;
            doc.Load(configFile);
            // Only entries whose enabled attribute is exactly the string true are read.
            foreach (System.Xml.XmlNode node in doc.SelectNodes("/EngineeringData/CurveFit/CurveFitter[@enabled=\"true\"]"))
            {
                string type = node.Attributes["type"].Value;
                // A missing definition becomes an empty string, so type X with no definition
                // registers under the pair (X, empty).
                string definition = node.Attributes["definition"] != null ? node.Attributes["definition"].Value : string.Empty;
                // An engine already registered for the same type and definition is kept and the
                // entry is skipped, so repeated calls do not register it twice.
                if (Commands.CurveFitManager.Instance.GetCurveFit(type, definition) != null)
                    continue;
                // A missing assembly file, an unknown class or a class that does not implement
                // ICurveFit all give null, and the entry is skipped.
                Commands.ICurveFit curveFit = CreatePlugin(directory, node) as Commands.ICurveFit;
                if (curveFit != null)
                    Commands.CurveFitManager.Instance.Register(new Commands.CurveFitRegistry(type, definition, curveFit));
            }
            // The flag is set before the loop runs, so any later call skips the chart section no
            // matter what this pass registered.
            if (chartPluginsRegistered)
                return;
            chartPluginsRegistered = true;
            foreach (System.Xml.XmlNode node in doc.SelectNodes("/EngineeringData/Graphing/ChartPlugin[@enabled=\"true\"]"))
            {
                Commands.IChartPlugin plugin = CreatePlugin(directory, node) as Commands.IChartPlugin;
                if (plugin != null)
                    Commands.GraphingManager.Instance.RegisterChartPlugin(plugin);
            }
        }

        /// <summary>An object of the entry's class from the entry's assembly file in the directory, or null where the file is absent.</summary>
        private static object CreatePlugin(string directory, System.Xml.XmlNode node)
        {
            // The assembly path is relative to the directory. CreateInstance builds the class by
            // full name through its parameterless constructor and returns null when the class is
            // not found.
            string assemblyFile = System.IO.Path.Combine(directory, node.Attributes["assembly"].Value);
            if (!System.IO.File.Exists(assemblyFile))
                return null;
            return System.Reflection.Assembly.LoadFrom(assemblyFile).CreateInstance(node.Attributes["class"].Value);
        }

        /// <summary>
        /// Only commands are unregistered; the static registries, plug-in registrations and chart
        /// flag remain.
        /// </summary>
        public override void Unload(AddinUnloadContext context)
        {
            context.CommandManager.UnregisterAllFromExecutingAssembly();
        }
    }
}
