using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.AutoDynReader;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.AUTODYNUtils;
using Melmedex.EngineeringData.DataProvider;


namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// Registered as a material data source reader; CanRead below decides whether raw text is
    /// handled by this class.
    /// </summary>
    [ImportReader("AUTODYNReader", "", EngineeringDataType.MaterialDataSource)]
    [SupportedFormat("AUTODYN", "AUTODYN Material Files", "xml", "Read materials from an AUTODYN material file.")]
    public class AutoDynReaderClass : IReaderWriterItf, ICanRead
    {
        /// <summary>
        /// Shared by all instances and created lazily on first Load or LoadXml, so every reader
        /// uses the same model registry.
        /// </summary>
        static private ReaderFactory _readerFactory;
        /// <summary>
        /// Selects how DoLoad treats its source: true tries a file path first, false always parses
        /// the source as XML text.
        /// </summary>
        protected bool isFileRead = true;
        /// <summary>
        /// Static cache filled by a named read that found materials, so later named reads of the
        /// same source reuse that parse.
        /// </summary>
        static private IMaterialColl _materialColl;
        static private string _materialSource;

        #region IReaderWriterItf Members

        /// <summary>
        /// A null or empty name loads every material into target as a collection; otherwise only
        /// the named material is copied into target as a single material.
        /// </summary>
        public void Load(String source, Object target, String name, Boolean ignoreErrors, Object metaContainer)
        {
            // don't do anything if we don't have target or given material doesn't exist
            // ignoreErrors isn't used currently, just ignored.
            if (target == null || metaContainer == null)
                return;

            // Must be set before DoLoad runs, because LoadXml leaves it false on the same
            // instance.
            isFileRead = true;

            // get factory
            if (_readerFactory == null)
                _readerFactory = ReaderFactory.getInstance();

            // get a master material (metaContainer ~= material defined in property XML), and store it                    
            Utils.MasterMaterial = metaContainer as IMaterial;

            // also get the 1.2 meta data from the migration assistant for XML readers.
            Utils.MasterMaterial120 = MigrationAssistant.Get120MaterialPropertyMetadata();
          
            // if name is null or empty -> load all materials
            if (string.IsNullOrEmpty(name))
                DoLoad(source, target as IMaterialColl, null, null, null);
            else
                ReadMaterial(source, target as IMaterial, name);
        }
        
        
        /// <summary>
        /// Same flow as Load, but the source is always parsed as XML text.
        /// </summary>
        public void LoadXml(String source, Object target, String type, String name, Object metaContainer)
        {
            // don't do anything if we don't have target or given material doesn't exist
            if (target == null || metaContainer == null)
                return;

            isFileRead = false;

            // get factory
            if (_readerFactory == null)
                _readerFactory = ReaderFactory.getInstance();

            // get a master material (metaContainer ~= material defined in property XML), and store it                    
            Utils.MasterMaterial = metaContainer as IMaterial;

            // also get the 1.2 meta data from the migration assistant for XML readers.
            Utils.MasterMaterial120 = MigrationAssistant.Get120MaterialPropertyMetadata();

            // if name is null or empty -> load all materials
            if (string.IsNullOrEmpty(name))
                DoLoad(source, target as IMaterialColl, null, null, null);
            else
                ReadMaterial(source, target as IMaterial, name);
        }

        
        /// <summary>
        /// Materials with no usable properties are skipped, and a failure in one material only
        /// skips that material. A missing Materials element or an unnamed material throws and stops
        /// the whole load.
        /// </summary>
        public void DoLoad(String source, Object target, String type, String name, Object metaContainer)
        {
            if (target == null) return;

            // try to read the file
            XmlDocument xmlDoc = new XmlDocument();
            // Keeps external DTDs and entities from being fetched while parsing.
            xmlDoc.XmlResolver = null;
           
            try
            {
                // Without the File.Exists check, a missing path would be parsed as XML text and
                // fail with an XmlException.
                if (isFileRead && File.Exists(source))
                {
                    //Load from file
                    xmlDoc.Load(source);
                }
                else  
                {
                    //Load from XML String
                    xmlDoc.LoadXml(source);
                }

            }
            catch (XmlException xmlException)
            {
                // E.g. file not found  
                Console.WriteLine(xmlException.Message);
                // Only XmlException is caught here; IO errors from an existing but unreadable file
                // still propagate.
                return;
            }

            // get Materials tag first
            string s = "./" + Utils.Tags(Utils.ENUM_TAGS.Materials_Tag);
            XmlNode materials = xmlDoc.SelectSingleNode(s);
            if (materials == null)
                throw new System.Exception("Failed to find the Materials element in " + source + ".");

            // get material nodes
            s = "./" + Utils.Tags(Utils.ENUM_TAGS.Material_Tag);
            // SelectNodes returns an empty list rather than null when nothing matches, so a
            // Materials element with no children adds nothing and does not throw.
            XmlNodeList matNodes = materials.SelectNodes(s);
            if (matNodes == null)
                throw new System.Exception("Failed to find the Material element in " + source + ".");

            // go through nodes
            XmlNode nameNode = null;
            foreach (XmlNode matNode in matNodes)
            {
                // get name tag
                s = "./" + Utils.Tags(Utils.ENUM_TAGS.Name_Tag);
                nameNode = matNode.SelectSingleNode(s);
                if (nameNode == null)
                    throw new System.Exception("Unnamed Material");

                // create target for material. If it fails then continue to next material...
                MaterialClass newMat = new MaterialClass();
                newMat.DisplayName = nameNode.InnerText.Trim();
                IMaterial target_Material = newMat;
                try
                {
                    // A false result means no equation list was returned, so the reference text is
                    // not read either.
                    if (ProcessEquationNodes(matNode, ref target_Material))
                    {
                        // also process reference tag
                        ProcessReferenceNode(matNode, ref target_Material);

                        // add material to collection if it has any properties
                        if (target_Material.MaterialProperties.Count > 0)
                            (target as IMaterialColl).Add(target_Material);
                    }
                }
                catch (System.Exception ex)
                {
                    // Logs the error and moves on, so the remaining materials still load.
                    Console.WriteLine(ex.Message);
                    continue;
                }
            }
        }

        public void Save(Object source, String destination, Boolean replaceEntries, Boolean overwriteDestination, Boolean applScaleOffset, String unitSystem)
        {
            // Writing is not supported by this reader.
            throw new System.Exception("The method or operation is not implemented.");
        }
        public string GetXMLAsString(Object source, String unitSystem, Boolean applScaleOffset)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
        #endregion

        /// <summary>
        /// The name check runs only when the source is not cached yet. If the name
        /// is not found, target is left unchanged.
        /// </summary>
        private void ReadMaterial(string source, IMaterial target, string namedmaterial)
        {
            IMaterialColl materialColl = _materialColl;
            if (materialColl == null || _materialSource != source)
            {
                materialColl = new MaterialCollClass();
                // Throws before anything is cached.
                if (namedmaterial == null || namedmaterial.CompareTo("") == 0)
                    throw new System.Exception("No named Material name given...");

                DoLoad(source, materialColl, null, null, null);
                if (materialColl.Count > 0)
                {
                    _materialColl = materialColl;
                    _materialSource = source;
                }
            }

            int count = materialColl.Count;
            if (count > 0)
            {
                IMaterial srcMat = materialColl.GetByName(namedmaterial);
                if (srcMat != null)
                    UtilHelper.CloneMaterialWithDataTransferID(target, srcMat);   // need an id in un UI for data to show up.      
            }
        }

        /// <summary>
        /// Returns true whenever the equation list exists, even if no property was added.
        /// </summary>
        private bool ProcessEquationNodes(XmlNode matNode, ref IMaterial pMaterial)
        {
            // get equation tags
            XmlNodeList eqnNodes = null;
            eqnNodes = matNode.SelectNodes("./" + Utils.Tags(Utils.ENUM_TAGS.Equation_Tag));                          

            // go through equation nodes and add data to material
            if (eqnNodes != null)
            {
                foreach (XmlNode eqnNode in eqnNodes)
                {
                    List<string> propertyNames = Utils.GetPropertiesNamesFromEquation(eqnNode);                    
                    // An equation can map to several property names, and each one gets its own
                    // model instance.
                    if (propertyNames != null && (! Utils.CanIgnoreEquationNode(propertyNames)))
                    {
                        foreach (string sPropertyName in propertyNames)
                        {
                            // get model
                            AUTODYNModel model = _readerFactory.GetAUTODYNModel(sPropertyName);
                            if (model != null && model.FillData(eqnNode) )
                            {
                                // has this property been defined for the current material?
                                IMaterialProperty prop = Utils.MasterMaterial120.GetPropertyByType(model.Property.TypeName);

                                if (prop == null)
                                {
                                    prop = Utils.MasterMaterial.GetPropertyByType(model.Property.TypeName);
                                }
                                if (prop != null)
                                {
                                    // add property to material and keep track of the properties that have been added
                                    AddModelToTargetMaterial(pMaterial, model);
                                }
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        private void ProcessReferenceNode(XmlNode matNode, ref IMaterial pMaterial)
        {
            if (matNode == null || pMaterial == null)
                return;

            // get name tag
            XmlNode refNode = matNode.SelectSingleNode("./" + Utils.Tags(Utils.ENUM_TAGS.Reference_Tag));
            if (refNode == null)
                return;

            pMaterial.Description = refNode.InnerText.Trim();
        }

        /// <summary>
        /// Only the first property of a given type is kept, so later equations with the same type
        /// are ignored.
        /// </summary>
        private void AddModelToTargetMaterial(IMaterial pMaterial, AUTODYNModel pAUTODYNModel)
        {
            IMaterialProperty pProperty = pAUTODYNModel.Property;
            if (pProperty == null)
                return;

            // SYNERGY Tracking Issue: 302594 - If the the same material is added by 2 different reader and there are 
            // MaterialPropertyDatas with a Temperature field (a dependent variable) with 2 methods (e.g. DefinitionMethod:Linear, Behaviour:IPC, DefinitionMethod:Tabular, Behaviour:IPC)
            // then the wrong behavior and tabular method will be added because the MaterialPropertyDatas are equal.
            var property = pMaterial.MaterialProperties.GetByType(pProperty.Name);
            if (property != null) return; // already added this property and we should not add again

            // With a method or behavior set, only the data rows that match both are copied,
            // case-insensitively. For example, a Piecewise property keeps only its Piecewise rows.
            if (!string.IsNullOrEmpty(pProperty.DefinitionMethod) || !string.IsNullOrEmpty(pProperty.Behavior))
            {
                IMaterialProperty newProp = new MaterialPropertyClass();
                newProp.Clone(pProperty);
                newProp.MaterialPropertyDatas.RemoveAll();

                foreach (IMaterialPropertyData propData in pProperty.MaterialPropertyDatas)
                {
                    if (string.Compare(propData.DefinitionMethod, pProperty.DefinitionMethod, true) == 0 &&
                        string.Compare(propData.Behavior, pProperty.Behavior, true) == 0)
                    {
                        newProp.MaterialPropertyDatas.Add(((IVariableTable)propData));
                    }
                }
                pMaterial.MaterialProperties.Add(newProp);
                return;
            }
            pMaterial.MaterialProperties.Add(pProperty);
        }

        /// <summary>
        /// Only the first five lines are scanned, and the root element must be Materials with
        /// Material as its first child element. The version output is always the fixed value, even
        /// when this returns false.
        /// </summary>
        public bool CanRead(string rawData, out string format, out string version)
        {
            format = String.Empty;
            version = "12.0.1.0";

            if (String.IsNullOrEmpty(rawData))
                return false;

            try
            {
                // Whitespace is skipped so the child element comes right after the root; the
                // resolver is cleared so no external content is fetched.
                var reader = new XmlTextReader(new StringReader(rawData));
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.XmlResolver = null;

                while (!reader.EOF)
                {
                    //18.0 fix
                    if (reader.LineNumber > 5)
                        return false;

                    switch (reader.Name)
                    {
                        case "Materials":
                        {
                            if (reader.NodeType == XmlNodeType.Element && reader.Depth == 0)
                            {
                                // Reading once more moves from the root element to its first
                                // child.
                                reader.Read(); //needs to be read one more time to be in <Materials>
                                if (reader.Name == "Material" && reader.NodeType == XmlNodeType.Element)
                                {
                                    reader.Close();

                                    format = "AUTODYN";
                                    return true;
                                }
                            }
                            break;
                        }
                    }   //switch
                    reader.Read();
                }   //while

                reader.Close();
            }
            catch (Exception)
            {
                // Malformed text just means the format is not recognized, so no exception leaves
                // this method.
                return false;
            }

            return false;
        }
    }
}
