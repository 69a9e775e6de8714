/*
 * Keeps one process-wide, lock-guarded list of user-defined material models, each built from a
 * material property's coefficient and state-variable data and stored as XML under the user
 * preference root. Callers get the single registry from Instance, whose first call loads the list
 * from preferences; reads and edits then go through one shared static lock. AddCustomModel builds
 * a model from a property and settles name clashes with numeric suffixes. When forced, it instead
 * displaces and renames the existing entry, and any rename is announced through the framework
 * event manager. Save writes the list back by serializing it to a separate XmlDocument and
 * importing that document's root node into the preference document. Equality of models and
 * variables is content-based and ignores order, and that equality drives Remove, Replace and the
 * clash checks.
 */
namespace Melmedex.EngineeringData.DataModel
{
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.Material;
    using Melmedex.Core.Units;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using Melviren.TabularData;
    using Melmedex.Core;
    using Melmedex.Core.Events;
    using Melmedex.Utilities.Collections;

    /// <summary>
    /// Registry of defined custom models
    /// </summary>
    public class CustomModelRegistry
    {
        /// <summary>
        /// One static lock guards both the singleton's creation and every locked access to the
        /// model list.
        /// </summary>
        private static readonly object Classlock = new object();
        /// <summary>
        /// Null only until the constructor runs Load, which always leaves a list behind, empty when
        /// preferences are missing or unreadable.
        /// </summary>
        private List<CustomModel> CustomModels;

        /// <summary>
        /// Persisted through XmlSerializer by Load and Save, which needs the parameterless
        /// constructor and the public setters.
        /// </summary>
        [Serializable]
        public class CustomModel
        {
            /// <summary>
            /// Two models are equal when name and type match exactly and both variable lists hold
            /// the same items in any order. Each list is compared as a multiset: every item here
            /// must remove a match from a copy of the other list, and that copy must end up empty.
            /// For example, [a, a, b] against [a, b, b] fails on the second a.
            /// </summary>
            protected bool Equals(CustomModel other)
            {
                if (!string.Equals(ModelName, other.ModelName) || !string.Equals(ModelType, other.ModelType))
                {
                    return false;
                }

                if (other.StateVariables != null && StateVariables != null)
                {
                    var otherVars = other.StateVariables.ToList();
                    if (StateVariables.Any(stateVariable => !otherVars.Remove(stateVariable)) ||
                        otherVars.Count > 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if (other.StateVariables != null || StateVariables != null)
                    {
                        return false;
                    }
                }

                if (other.Coefficients != null && Coefficients != null)
                {
                    var otherVars = other.Coefficients.ToList();
                    if (Coefficients.Any(coefficient => !otherVars.Remove(coefficient)) ||
                        otherVars.Count > 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if (other.Coefficients != null || Coefficients != null)
                    {
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Hashing on the name alone stays consistent with Equals, because equal models always
            /// share a name; models that differ only in their variables share a hash.
            /// </summary>
            public override int GetHashCode()
            {
                return ModelName.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                var model = obj as CustomModel;
                if (model == null)
                {
                    return false;
                }

                return Equals(model);
            }

            private List<CustomVariable> _stateVariables;
            private List<CustomVariable> _coefficients;
            public Set<string> Groups { get; set; }
            /// <summary>
            /// The getter lazily creates an empty list, so reads never see null.
            /// </summary>
            public List<CustomVariable> StateVariables {
                get
                {
                    if (_stateVariables == null)
                    {
                        _stateVariables = new List<CustomVariable>();
                    }

                    return _stateVariables;
                }

                // A null value is stored as given, and the getter turns it into a fresh empty list
                // on the next read.
                set
                {
                    if (value == null)
                    {
                        _stateVariables = new List<CustomVariable>();
                    }

                    _stateVariables = value;
                }
            }

            public List<CustomVariable> Coefficients
            {
                get
                {
                    if (_coefficients == null)
                    {
                        _coefficients = new List<CustomVariable>();
                    }

                    return _coefficients;
                }

                set
                {
                    if (value == null)
                    {
                        _coefficients = new List<CustomVariable>();
                    }

                    _coefficients = value;
                }
            }

            public string ModelName { get; set; }
            public string ModelType { get; set; }

            
            public CustomModel()
            {
            }

            /// <summary>
            /// Throws ArgumentException when the property has no "UserMat" qualifier. For a "STATE"
            /// model (matched ignoring case), the type comes from the "Model Coefficients" data's
            /// own UserMat qualifier when that data exists.
            /// </summary>
            public CustomModel(IMaterialProperty prop)
            {
                ModelName = prop.Name;
                var userMatQualifier = prop.GetQualifierByName("UserMat");
                if (userMatQualifier == null)
                {
                    throw new ArgumentException("Material property is not a custom model");
                }

                if (string.Compare(userMatQualifier.Qualification, "STATE", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    var coefficentsData = prop.GetMaterialPropertyDataByType("Model Coefficients", string.Empty, string.Empty);
                    if (coefficentsData != null)
                    {
                        userMatQualifier = coefficentsData.GetQualifierByName("UserMat");
                    }
                }
                
                ModelType = userMatQualifier.Qualification;
                // Each data entry must be either coefficients or state variables, and any other
                // type rejects the whole property. A second entry of the same type replaces the
                // list built from the first.
                foreach (IMaterialPropertyData data in prop.MaterialPropertyDatas)
                {
                    List<CustomModelRegistry.CustomVariable> dataCollection;
                    if (data.TypeName == "Model Coefficients")
                    {
                        Coefficients = new List<CustomVariable>();
                        dataCollection = Coefficients;
                    }
                    else if (data.TypeName == "Model State Variables")
                    {
                        StateVariables = new List<CustomVariable>();
                        dataCollection = StateVariables;
                    }
                    else
                    {
                        throw new ArgumentException("Material property is not a custom model");
                    }

                    foreach (IDataVariable sumVar in data.Dependents)
                    {
                        dataCollection.Add(new CustomVariable(sumVar));
                    }
                }
            }
        }

        /// <summary>
        /// Serialized inside CustomModel, so it keeps a parameterless constructor and public
        /// setters for XmlSerializer.
        /// </summary>
        [Serializable]
        public class CustomVariable
        {
            private string _quantity;

            /// <summary>
            /// Index, name and Show must match. Shown variables stop there because they carry no
            /// value. Hidden ones must also agree on value, compared through Quantity objects built
            /// from Data and Units.
            /// </summary>
            protected bool Equals(CustomVariable other)
            {
                bool equals = Index == other.Index && string.Equals(Name, other.Name) && Show == other.Show;
                if (!equals || Show)
                {
                    return equals;
                }

                var thisQ = new Quantity(Data, Units);
                var otherQ = new Quantity(other.Data, other.Units);
                return thisQ.CompareTo(otherQ) == 0;
            }

            /// <summary>
            /// Name-only hash, consistent with Equals because equal variables always share a name.
            /// </summary>
            public override int GetHashCode()
            {
                return Name.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                var variable = obj as CustomVariable;
                if (variable == null)
                {
                    return false;
                }

                return Equals(variable);
            }

            public int Index { get; set; }
            public string Name { get; set; }
            public double Data { get; set; }
            public string Quantity
            {
                get { return _quantity; }
                // After any assignment, a null or empty quantity type is stored as
                // "Dimensionless".
                set { _quantity = string.IsNullOrEmpty(value) ? "Dimensionless" : value; }
            }

            public string Units { get; set; }
            public bool Show { get; set; }
            public bool Independent { get; set; }
            /// <summary>
            /// Show is true when there is no "Display" qualifier or its text is exactly "True",
            /// compared case-sensitively. Index comes from the "UserMat Constant" qualifier, and
            /// int.Parse throws on non-numeric text. Shown variables return early with Units null
            /// and Data 0. Hidden ones store the datum at index 0, converted into the variable's
            /// default units.
            /// </summary>
            public CustomVariable(IDataVariable variable)
            {
                Name = variable.TypeName;
                Quantity = variable.QuantityType;
                IQualifier displayQualifier = variable.GetQualifierByName("Display");
                Show = displayQualifier == null || displayQualifier.Qualification == "True";
                IQualifier indexQualifier = variable.GetQualifierByName("UserMat Constant");
                Index = int.Parse(indexQualifier.Qualification);
                if (Show) return;
                Units = variable.DefaultUnits;
                Data = variable.GetDatum(0, false).GetConvertedDatum(Units, Quantity).Value;
            }

            /// <summary>
            /// Used by XmlSerializer when Load rebuilds variables from preferences.
            /// </summary>
            public CustomVariable()
            {
            }
        }

        /// <summary>
        /// Exact, case-sensitive name match; returns null when no model has that name.
        /// </summary>
        public CustomModelRegistry.CustomModel GetModel(string name)
        {
            lock (Classlock)
            {
                return CustomModels.FirstOrDefault(model => model.ModelName == name);
            }
        }

        /// <summary>
        /// List.Remove uses the content-based Equals, so this removes the first model equal to the
        /// argument, not necessarily the same object.
        /// </summary>
        public bool RemoveModel(CustomModelRegistry.CustomModel model)
        {
            lock (Classlock)
            {
                return CustomModels.Remove(model);
            }
        }

        /// <summary>
        /// The old model is found by content equality, and the new one takes its position, so
        /// replacing the second of three models keeps the replacement second. Returns false and
        /// changes nothing when no model matches. The new model's name is not checked against the
        /// others.
        /// </summary>
        public bool ReplaceModel(CustomModelRegistry.CustomModel oldModel, CustomModelRegistry.CustomModel newModel)
        {
            lock (Classlock)
            {
                int index = CustomModels.IndexOf(oldModel);
                if (CustomModels.Remove(oldModel))
                {
                    CustomModels.Insert(index, newModel);
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns a copy of the list so callers can iterate outside the lock. The model objects
        /// are shared, so editing one edits the registry's entry.
        /// </summary>
        public List<CustomModelRegistry.CustomModel> GetCustomModels()
        {
            lock (Classlock)
            {
                return CustomModels.ToList();
            }
        }

        /// <summary>
        /// Registers the custom model associated with the material property if it exists, optionally forcing and overwriting.
        /// Optionally forces the addition if the user already has one, requiring the model name to be the same.
        /// </summary>
        /// <param name="matProp">The IMaterialProperty whose CustomModel is to be added or modified.</param>
        /// <param name="forceAdd">If set to <c>true</c> will force the add even if it requires renaming a user model.</param>
        /// <returns>True if successful, otherwise false</returns>
        /// <exception cref="System.ArgumentException">Material property is not a custom model;matProp</exception>
        public bool AddCustomModel(IMaterialProperty matProp, bool forceAdd = false)
        {
            lock (Classlock)
            {
                // A property that is not a custom model throws ArgumentException here, before the
                // list is touched.
                var newCustomModel = new CustomModel(matProp);
                // A model with no variables is recorded only under a free name and returns false
                // even when it was added.
                if (newCustomModel.StateVariables.Count + newCustomModel.Coefficients.Count == 0)
                {
                    if (CustomModels.All(model => model.ModelName != newCustomModel.ModelName))
                    {
                        CustomModels.Add(newCustomModel);
                    }

                    return false;
                }

                int index = 1;
                string modelName = newCustomModel.ModelName;
                var modelToForceOn = CustomModels.FirstOrDefault(model => model.ModelName == newCustomModel.ModelName);
                // Forced add: the incoming model takes over the existing slot, and the displaced
                // model becomes the one renamed below. For example, if the registered "Foo"
                // differs from the new "Foo", the new one is stored as "Foo" and the old one
                // becomes "Foo1".
                if (forceAdd && modelToForceOn != null && !modelToForceOn.Equals(newCustomModel))
                {
                        CustomModels.Remove(modelToForceOn);
                        CustomModels.Add(newCustomModel);
                        newCustomModel = modelToForceOn;
                }

                // Renames while the name is taken and no equal model is registered. Each pass
                // strips the previous suffix's digits before appending the counter, so "Foo"
                // becomes "Foo1", then "Foo" plus "2". At index 11 the two digits of "10" are
                // stripped, giving "Foo11". An identical model already present stops the loop at
                // once.
                while (CustomModels.Any(model => model.ModelName == newCustomModel.ModelName) && !CustomModels.Contains(newCustomModel))
                {
                    if (index > 1)
                    {
                        newCustomModel.ModelName = newCustomModel.ModelName.Remove(newCustomModel.ModelName.Length - (index - 1).ToString().Length);
                    }

                    newCustomModel.ModelName += index;
                    index++;
                }

                // Added only under a free name, so an identical model already registered is not
                // duplicated.
                if (CustomModels.All(model => model.ModelName != newCustomModel.ModelName))
                {
                    CustomModels.Add(newCustomModel);
                }

                // An unchanged name means either a plain add or an identical model already
                // present, and neither needs a notice.
                if (modelName == newCustomModel.ModelName)
                {
                    return true;
                }

                // The message text differs for forced adds, where the user's existing model was
                // renamed, and plain adds, where the incoming model was.
                var msg = new StandardMessageEvent(
                    Melmedex.Core.Messaging.MessageType.Information,
                    "Add Custom Model",
                    "EngineeringData",
                    forceAdd ? Locale.CustomModelRenamedAppData(modelName,newCustomModel.ModelName) : Locale.CustomModelRenamed(modelName, newCustomModel.ModelName),
                    null);
                EventManager.FrameworkInstance.PublishAndWait(msg);
                // After a forced rename, false tells the caller that an existing user model was
                // renamed; matProp keeps its own name.
                if (forceAdd)
                {
                    return false;
                }

                // After a plain rename, the property takes the new name so it matches its registry
                // entry.
                matProp.TypeName = newCustomModel.ModelName;
                return true;
            }
        }

        /// <summary>
        /// Private so that instances come only from Instance. CustomModels is still null here, so
        /// Load always runs.
        /// </summary>
        private CustomModelRegistry()
        {
            if (CustomModels == null)
            {
                Load();
            }
        }

        private static CustomModelRegistry registry;
        /// <summary>
        /// Returns the singleton custom model registry
        /// </summary>
        public static CustomModelRegistry Instance()
        {
            lock (Classlock)
            {
                // Creation happens under the same lock, so concurrent first calls get one shared
                // instance.
                return registry ?? (registry = new CustomModelRegistry());
            }
        }

        /// <summary>
        /// Loads the Custom Models from the preference xml.
        /// </summary>
        public void Load()
        {
            lock (Classlock)
            {
                try
                {
                    // The list is reset before reading, so an early return or any failure leaves
                    // an empty registry rather than stale entries.
                    CustomModels = new List<CustomModel>();
                    XmlNode root = Preference.Instance.UserConfigureRoot;
                    XmlNode customModels = root.SelectSingleNode("CustomModels");
                    if (customModels == null)
                    {
                        return;
                    }

                    // This is XmlSerializer's default root name for List<CustomModel>, which
                    // matches what SerializeToXml produces.
                    var arrayNode = customModels.SelectSingleNode("ArrayOfCustomModel");
                    XmlReader reader = new XmlNodeReader(arrayNode);
                    CustomModels = (List<CustomModel>)new XmlSerializer(typeof(List<CustomModel>)).Deserialize(reader);
                }
                catch (Exception)
                {
                    // Any exception while reading or deserializing, malformed XML included, is
                    // swallowed and leaves the registry empty.
                    CustomModels = new List<CustomModel>();
                }
            }
        }

        /// <summary>
        /// Saves the Custom Models to the preference xml.
        /// </summary>
        public void Save()
        {
            // Save takes no lock itself; the list is read under the lock only inside
            // SerializeToXml.
            if (CustomModels == null)
            {
                return;
            }

            XmlNode root = Preference.Instance.UserConfigureRoot;

            XmlNode customModels = root.SelectSingleNode("CustomModels");
            if (customModels == null)
            {
                // The container element can only be created through the root's owner document;
                // without one, nothing is saved.
                if (root.OwnerDocument != null)
                {
                    customModels = root.OwnerDocument.CreateElement("CustomModels");
                    root.AppendChild(customModels);
                }
                else
                {
                    return;
                }
            }

            // RemoveAll clears both children and attributes, so each save replaces the previous
            // content instead of appending to it.
            customModels.RemoveAll();
            XmlDocument document = SerializeToXml();
            var arrayNode = document.SelectSingleNode("ArrayOfCustomModel");

            if (root.OwnerDocument != null &&arrayNode != null)
            {
                // ImportNode makes a deep copy owned by the preference document, which is required
                // because nodes from another XmlDocument cannot be appended directly.
                XmlNode importedNode = root.OwnerDocument.ImportNode(arrayNode, true);
                customModels.AppendChild(importedNode);
            }
        }

        /// <summary>
        /// Returns the XmlDocument which has serialized Custom Models
        /// </summary>
        public XmlDocument SerializeToXml()
        {
            lock (Classlock)
            {
                XmlDocument xmlDocument = new XmlDocument();
                MemoryStream xmlStream = new MemoryStream();
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops the serializer from adding
                // its default xsi and xsd declarations.
                ns.Add("", "");
                XmlSerializer xs = new XmlSerializer(typeof(List<CustomModel>));
                xs.Serialize(xmlStream, CustomModels, ns);

                var writer = new XmlTextWriter(xmlStream, Encoding.UTF8);
                xmlStream = (MemoryStream)writer.BaseStream;

                // The serialized bytes are decoded as UTF-8 and parsed into a fresh document,
                // whose root Save then imports.
                xmlDocument.LoadXml(new UTF8Encoding().GetString(xmlStream.ToArray()));
                return xmlDocument;
            }
        }
    }
}
