/*
 * Reads an external-connection XML configuration, turns it into runtime objects, and can write one
 * back. The path constructor loads the document once. ReadInstructions then fills the instruction
 * and parameter lists and copies referenced script and data files into the project's addin
 * directory through copyFileIntoSystemDirectory, so the working directory must be right before
 * those copies run. CreateGuiOperations and ProcessProperties build data entity specs and
 * DynamicDataObjects from the GuiOperations and Properties sections, and they create those objects
 * inside a container write lock. SaveCurrentConfiguration goes the other way: it writes parameter
 * rules and instructions taken from the project, using element and rule names that
 * ReadInstructions and ProcessParameterRules parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Holds one loaded document plus the lists and paths that ReadInstructions derives from it.
    /// The derived lists are never cleared, so calling ReadInstructions twice appends every
    /// instruction and parameter a second time.
    /// </summary>
    internal class ConfigFile
    {
        /// <summary>
        /// Loaded only by the path constructor; every attribute getter and the Read, Create and
        /// Process methods query it with XPath.
        /// </summary>
        private XmlDocument _xmlDoc;
        private bool _readInstructions;
        /// <summary>
        /// Base directory for relative file paths when copying. It is empty after the path
        /// constructor and is replaced by a WorkingDirectory attribute on the Instructions element
        /// or by the setter.
        /// </summary>
        private string _workDir;
        /// <summary>
        /// Filled in document order by ReadInstructions; HandleProcessingInstruction searches it
        /// for Global entries read earlier.
        /// </summary>
        private List<Instruction> _instructList;
        /// <summary>
        /// One entry per parameter element under any ParameterParsingRules child, gathered across
        /// all instructions.
        /// </summary>
        private List<Parameter> _paramList;
        /// <summary>
        /// Taken from an ErrorFile attribute on the Instructions element and stays empty when that
        /// attribute is absent; per-instruction error files go to Instruction.ErrorFile instead.
        /// </summary>
        private string _errorFile;

        //EOM factory
        internal ConfigFile()
        {
        }

        //for system editing
        public string CellName
        {
            get
            {
                // Empty string when the root element or the attribute is missing, because
                // GetAttributeValue never returns null.
                return GetAttributeValue("/Configuration", "CellName");
            }
        }

        public bool showEditConfiguration
        {
            get
            {
                string retVal = GetAttributeValue("/Configuration", "showEditConfiguration");
                // A missing or empty attribute means the editor is shown. Any other text goes
                // through Boolean.Parse, which accepts true or false in any letter case and throws
                // FormatException for text such as "yes".
                if (String.IsNullOrEmpty(retVal))
                {
                    return true;
                }

                return Boolean.Parse(retVal);
            }
        }

        /// <summary>
        /// Loads the whole file eagerly, so a missing file or malformed XML fails here rather than
        /// in later reads. Lists start empty and paths start as empty strings.
        /// </summary>
        public ConfigFile(string path)
        {
            this._xmlDoc = new XmlDocument();
            this._xmlDoc.Load(path);
            this._readInstructions = false;
            this._workDir = "";
            this._errorFile = "";
            this._instructList = new List<Instruction>();
            this._paramList = new List<Parameter>();
        }

        public string ErrorFile
        {
            get { return this._errorFile; }
        }

        public string SystemName
        {
            get
            {
                return GetAttributeValue("/Configuration", "SystemName");
            }
        }

        /// <summary>
        /// A WorkingDirectory attribute on the Instructions element overwrites this during
        /// ReadInstructions, so the setter only matters for files without that attribute or for
        /// later calls.
        /// </summary>
        public string WorkingDirectory
        {
            get { return this._workDir; }
            set { this._workDir = value; }
        }

        /// <summary>
        /// Parsed with the invariant culture, so "1.5" reads the same under every locale. A missing
        /// attribute yields 0.
        /// </summary>
        public float Version
        {
            get
            {
                float retVal = 0.0f;
                string str = GetAttributeValue("/Configuration", "Version");
                if (!String.IsNullOrEmpty(str))
                {
                    retVal = float.Parse(str, CultureInfo.InvariantCulture);
                }

                return retVal;
            }
        }

        public List<Instruction> InstructionList
        {
            get { return this._instructList; }
        }

        public List<Parameter> ParameterList
        {
            get { return this._paramList; }
        }

        /// <summary>
        /// Accepts either a Configuration root with an Instructions child or a bare Instructions
        /// root; any other layout throws FormatException. Container may be null, in which case file
        /// copies are skipped but parsing still proceeds.
        /// </summary>
        public void ReadInstructions(DataContainerReference container)
        {
            this._readInstructions = true;
            // Set when the bare Instructions root is used. Init instructions from such a file get
            // ExecuteOnInit false, while those under Configuration get true.
            bool init = false;
            XmlNode instNode = this._xmlDoc.SelectSingleNode("/Configuration/Instructions");
            if (instNode == null)
            {
                instNode = this._xmlDoc.SelectSingleNode("/Instructions");
                init = true;
                if (instNode == null)
                {
                    throw new FormatException("Invalid format for the configuration file");
                }
            }

            // Attribute names are compared lower-cased, so WorkingDirectory and workingdirectory
            // both work. This loop runs before any child is parsed, so every later copy uses the
            // directory declared here.
            foreach (XmlAttribute attr in instNode.Attributes)
            {
                if (attr.Name.ToLower() == "workingdirectory")
                {
                    this._workDir = attr.Value;
                }
                if (attr.Name.ToLower() == "errorfile")
                {
                    this._errorFile = attr.Value;
                }
            }

            foreach (XmlNode iNode in instNode.ChildNodes)
            {
                // This element-name match is case-sensitive, unlike the child tags below. Any
                // other node, including comments, is skipped.
                if (iNode.Name != "Instruction")
                {
                    continue;
                }

                Instruction inst = new Instruction();
                // A missing Type attribute throws; the value is matched lower-cased.
                XmlNode typeNode = GetRequiredAttribute(iNode, "Type");
                switch (typeNode.Value.ToLower())
                {
                    // A "global" instruction names an executable that processing instructions of
                    // the same name use.
                    case "global":
                        inst.Type = Instruction.InstructionType.Global;
                        break;
                    case "init":
                        inst.Type = Instruction.InstructionType.Init;
                        inst.ExecuteOnInit = !init;
                        break;
                    case "update":
                        inst.Type = Instruction.InstructionType.Update;
                        break;
                    case "processing":
                        // Processing instructions parse their own children and add themselves to
                        // the list. The continue skips the generic child loop and the Add at the
                        // end of this loop.
                        HandleProcessingInstruction(iNode, inst);
                        continue;
                    default:
                        // An unknown type aborts the whole read, and instructions parsed before it
                        // stay in the list.
                        throw new Exception("Invalid type specified for instruction");
                }

                // Child tags are matched lower-cased and unknown tags are ignored. A repeated tag
                // overwrites the earlier value.
                foreach (XmlNode icNode in iNode.ChildNodes)
                {
                    switch (icNode.Name.ToLower())
                    {
                        case "name":
                            inst.Name = icNode.InnerText;
                            break;
                        case "exepath":
                            inst.ExePath = icNode.InnerText;
                            break;
                        case "args":
                            inst.Args = icNode.InnerText;
                            break;
                        case "script":
                            inst.Script = icNode.InnerText;
                            // Script, error file, interrupt script and stop script files are
                            // copied relative to the working directory as each is read. A copy
                            // therefore still happens if a later element makes parsing throw.
                            ConfigFile.copyFileIntoSystemDirectory(this._workDir, icNode.InnerText, container);
                            break;
                        case "errorfile":
                            inst.ErrorFile = icNode.InnerText;
                            ConfigFile.copyFileIntoSystemDirectory(this._workDir, icNode.InnerText, container);
                            break;
                        case "checkonerror":
                            inst.CheckOnError = icNode.InnerText;
                            break;
                        case "includeerrorstring":
                            // Boolean.Parse throws on any text other than true or false.
                            inst.IncludeErrorString = Boolean.Parse(icNode.InnerText);
                            break;
                        case "interruptscript":
                            inst.InterruptScript = icNode.InnerText;
                            ConfigFile.copyFileIntoSystemDirectory(this._workDir, icNode.InnerText, container);
                            break;
                        case "stopscript":
                            inst.StopScript = icNode.InnerText;
                            ConfigFile.copyFileIntoSystemDirectory(this._workDir, icNode.InnerText, container);
                            break;
                        case "parameterparsingrules":
                            // Parameter rules go into the shared parameter list, not onto this
                            // instruction, so parameters from every instruction end up together.
                            ProcessParameterRules(icNode, container);
                            break;
                        default:
                            break;
                    }
                }
                this._instructList.Add(inst);
            }
        }

        /// <summary>
        /// Each non-comment child is one parameter that needs Name and Type attributes. Its own
        /// non-comment children are rules, and each rule needs a Type attribute.
        /// </summary>
        private void ProcessParameterRules(XmlNode node, DataContainerReference container)
        {
            foreach (XmlNode paramProperty in node.ChildNodes)
            {
                if (paramProperty.NodeType == XmlNodeType.Comment)
                {
                    continue;
                }
                XmlNode nameNode = GetRequiredAttribute(paramProperty, "Name");
                XmlNode inOutNode = GetRequiredAttribute(paramProperty, "Type");
                Parameter param = new Parameter(nameNode.Value);
                // Only "input", in any case, gives an Input parameter; every other value,
                // including a misspelling, gives Output.
                switch (inOutNode.Value.ToLower())
                {
                    case "input":
                        param.Type = Parameter.ParameterType.Input;
                        break;
                    default:
                        param.Type = Parameter.ParameterType.Output;
                        break;
                }
                // Double is the default and is kept when no DataType rule appears or when its text
                // is not recognised.
                param.ValueType = Parameter.DataType.Double;
                // Tracks the rules still owed: a File or Using rule clears "file", and a PreString
                // rule clears "prestring". For example, rules File and PreString empty the list,
                // while PreString alone leaves "file" and the parameter fails below.
                List<string> requiredProps = new List<string>(new string[] { "file", "prestring" });
                foreach (XmlNode ruleNode in paramProperty.ChildNodes)
                {
                    if (ruleNode.NodeType == XmlNodeType.Comment)
                    {
                        continue;
                    }
                    XmlNode typeNode = GetRequiredAttribute(ruleNode, "Type");
                    String ruleType = typeNode.Value.ToLower();
                    switch (ruleType)
                    {
                        case "file":
                            requiredProps.Remove("file");
                            param.FileName = ruleNode.InnerText;
                            if (container != null)
                            {
                                ConfigFile.copyFileIntoSystemDirectory(WorkingDirectory, ruleNode.InnerText, container);
                            }
                            break;
                        // Using behaves like File: it sets the same FileName and also copies the
                        // file. If both appear, the later one wins.
                        case "using":
                            requiredProps.Remove("file");
                            if (container != null)
                            {
                                ConfigFile.copyFileIntoSystemDirectory(WorkingDirectory, ruleNode.InnerText, container);
                            }
                            param.FileName = ruleNode.InnerText;
                            break;
                        case "startline":
                            // The integer rules use int.Parse with the current culture and throw
                            // on non-numeric text.
                            param.StartLine = int.Parse(ruleNode.InnerText);
                            break;
                        case "prestring":
                            requiredProps.Remove("prestring");
                            param.PreString = ruleNode.InnerText;
                            break;
                        case "datatype":
                            switch (ruleNode.InnerText.ToLower())
                            {
                                case "float":
                                    param.ValueType = Parameter.DataType.Float;
                                    break;
                                case "long":
                                    param.ValueType = Parameter.DataType.Long;
                                    break;
                                case "quantity":
                                    param.ValueType = Parameter.DataType.Quantity;
                                    break;
                                default:
                                    param.ValueType = Parameter.DataType.Double;
                                    break;
                            }
                            break;
                        case "precision":
                            param.Precision = int.Parse(ruleNode.InnerText);
                            break;
                        case "skipoccurrences":
                            param.SkipOccurances = int.Parse(ruleNode.InnerText);
                            break;
                        default:
                            // Unknown rule types are skipped; this continue moves on to the next
                            // rule.
                            continue;
                    }
                }
                // The parameter is added before the required-rule check, so when the check throws,
                // the incomplete parameter is already in the list.
                this._paramList.Add(param);
                if (requiredProps.Count > 0)
                {
                    throw new Exception(String.Format("Not all the required rules for defining the parameter, {0} have been defined", nameNode.Value));
                }
            }
        }

        /// <summary>
        /// Attribute names must match exactly, including case, because GetNamedItem compares them
        /// that way.
        /// </summary>
        private XmlNode GetRequiredAttribute(XmlNode node, string attribute)
        {
            XmlNode attrNode = node.Attributes.GetNamedItem(attribute);
            if (attrNode == null)
            {
                throw new Exception(String.Format("The attribute {0} must be specified for {1} element", attribute,
                                                  node.Name));
            }
            return attrNode;
        }

        /// <summary>
        /// Returns the inner text of the first node matching xpath, or an empty string when nothing
        /// matches.
        /// </summary>
        private string GetTextFromPath(string xpath)
        {
            string retVal = "";
            XmlNode node = this._xmlDoc.SelectSingleNode(xpath);
            if (node != null)
            {
                retVal = node.InnerText;
            }
            return retVal;
        }

        /// <summary>
        /// Returns an empty string both when the node is missing and when it lacks the attribute,
        /// so callers cannot tell an absent value from an empty one. Only the first matching node
        /// is checked.
        /// </summary>
        private string GetAttributeValue(string xpath, string attribute)
        {
            string retVal = "";
            XmlNode node = this._xmlDoc.SelectSingleNode(xpath);
            if (node != null)
            {
                XmlNode attr = node.Attributes.GetNamedItem(attribute);
                if (attr != null)
                {
                    retVal = attr.Value;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Turns each GuiOperation element under /Configuration/GuiOperations into generated GUI
        /// code. With createProps it also builds a DataEntitySpec and a DynamicDataObject that hold
        /// the operation's file paths and flags. With copyFiles it copies referenced script files
        /// into the project.
        /// </summary>
        public void CreateGuiOperations(IFullContext context, DataContainerReference container, bool createProps, bool copyFiles)
        {
            // Toolbar containers use this object's WorkingDirectory, while every other container
            // asks the project for its own working directory, so relative script paths resolve per
            // container.
            string localWorkDir = container.Type == "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainerForToolbar" ? this.WorkingDirectory : GetWorkingDirectoryQuery.InvokeAndWait(container);
            XmlNode opsNode = this._xmlDoc.SelectSingleNode("/Configuration/GuiOperations");
            // A file without a GuiOperations section creates nothing.
            if (opsNode == null)
            {
                return;
            }

            foreach (XmlNode op in opsNode.SelectNodes("GuiOperation"))
            {
                // Defaults used when the matching attribute is absent.
                string name = "GuiOperation";
                float priority = 2.0f;
                string sourceType = "Python";
                string script = "";
                string menuEntryType = "ContextMenuEntry";
                string entry = "";
                string image = null;
                string tooltip = null;

                Dictionary<string, object> propDict = new Dictionary<string, object>();

                // first find the name attribute, as this is needed to create the spec
                foreach (XmlAttribute attr in op.Attributes)
                {
                    String attrName = attr.Name.ToLower();
                    switch (attrName)
                    {
                        case "name":
                            name = attr.Value;
                            break;
                    }
                }

                DataEntitySpec props = null;
                if (createProps)
                {
                    // The spec name is the operation name with spaces removed, so "Run Solver"
                    // becomes "RunSolver". The same form is added to Addin.GuiOperations below.
                    String entSpecName = name.Replace(" ", "");
                    props = new DataEntitySpec(new string[] { entSpecName });
                    props.Exposure = ExposureLevel.Detail;
                    props.Usage = SpecUsage.Internal;
                }

                // Attributes are matched lower-cased and may appear in any order. Because props
                // already exists, file and flag attributes can add members to it; name was handled
                // above and is ignored here.
                foreach (XmlAttribute attr in op.Attributes)
                {
                    switch (attr.Name.ToLower())
                    {
                        case "priority":
                            // Parsed with the invariant culture, so "1.5" means one and a half on
                            // every locale.
                            priority = float.Parse(attr.Value, CultureInfo.InvariantCulture);
                            break;
                        case "type":
                            menuEntryType = attr.Value;
                            break;
                        case "image":
                            image = attr.Value;
                            break;
                        case "tooltip":
                            tooltip = attr.Value;
                            break;
                        case "entry":
                            entry = attr.Value;
                            break;
                        case "sourcetype":
                            sourceType = attr.Value;
                            break;
                        case "scriptfile":
                            // Each file attribute stores a combined path in propDict under a
                            // camel-case key and, with createProps, adds a matching internal
                            // string member. The spec returned is the same one passed in.
                            props = prepareConfigurationFile(createProps, copyFiles, attr.Value, localWorkDir, propDict, props, container, "scriptFile");
                            break;
                        case "stopscript":
                            props = prepareConfigurationFile(createProps, copyFiles, attr.Value, localWorkDir, propDict, props, container, "stopScript");
                            break;
                        case "interruptscript":
                            props = prepareConfigurationFile(createProps, copyFiles, attr.Value, localWorkDir, propDict, props, container, "interruptScript");
                            break;
                        case "errorfile":
                            props = prepareConfigurationFile(createProps, copyFiles, attr.Value, localWorkDir, propDict, props, container, "errorFile");
                            break;
                        case "checkonerror":
                            propDict["checkOnError"] = attr.Value;
                            if (createProps)
                            {
                                props.AddMember("checkOnError", new StringSpec());
                            }
                            break;
                        case "includeerrorstring":
                            // Boolean.Parse throws on anything but true or false, in any case.
                            propDict["includeErrorString"] = Boolean.Parse(attr.Value);
                            if (createProps)
                            {
                                props.AddMember("includeErrorString", new BooleanSpec());
                            }
                            break;
                        case "useupdateconfiguration":
                            propDict["useUpdateConfiguration"] = Boolean.Parse(attr.Value);
                            if (createProps)
                            {
                                props.AddMember("useUpdateConfiguration", new BooleanSpec());
                            }
                            break;
                    }
                }

                // script is not assigned above, so this branch runs whenever the element has child
                // nodes, joining their texts one per line as inline source. The continue skips
                // property creation, so inline operations get no DynamicDataObject even with
                // createProps.
                if (string.IsNullOrEmpty(script) && op.ChildNodes.Count > 0)
                {
                    StringBuilder sbScript = new StringBuilder();
                    foreach (XmlNode childNode in op.ChildNodes)
                    {
                        sbScript.AppendLine(childNode.InnerText);
                    }

                    GuiOperationBuilder builder = new GuiOperationBuilder(name, entry, priority, sbScript.ToString(), sourceType, menuEntryType, image, tooltip);
                    builder.CreateCode(container);
                    continue;
                }

                if (createProps) // create props if requested
                {
                    // The write lock guards creating the data object and setting its properties.
                    // It is released before code generation below.
                    using (context.ContainerWriteLock(container))
                    {
                        // The addin's container object owns the new DynamicDataObject. props
                        // carries the members added above, so every key in propDict has a matching
                        // member to set.
                        DataObjectContainer epep = context.Project.GetContainerObject(container, Addin.ContainerKey) as DataObjectContainer;
                        DynamicDataObject ddo = new DynamicDataObject(props, name, epep);
                        if (copyFiles)
                        {
                            // Registration happens only when files are copied, and only on the
                            // createProps path.
                            Addin.GuiOperations.Add(name.Replace(" ", ""));
                        }

                        foreach (KeyValuePair<string, object> kvp in propDict)
                        {
                            ddo.SetProperty(kvp.Key, kvp.Value);
                        }
                    } 
                }

                // Operations defined by file attributes get code built with an empty inline
                // script.
                string noScript = "";
                GuiOperationBuilder builderNoScript = new GuiOperationBuilder(name, entry, priority, noScript, sourceType, menuEntryType, image, tooltip);
                builderNoScript.CreateCode(container);
            }
        }

        /// <summary>
        /// Syncs each DataEntity under /Configuration/Properties into one DynamicDataObject in the
        /// addin container. The object is created if none of that type and name exists yet.
        /// </summary>
        public void ProcessProperties(IFullContext context, DataContainerReference container)
        {
            XmlNode props = this._xmlDoc.SelectSingleNode("/Configuration/Properties");
            if (props == null)
            {
                return;
            }

            string dataEntityName;
            XmlNode attribute;
            // refName and outputValue live outside the loops, so a DataEntity without an Object
            // child reuses the previous entity's refName, or null for the first entity.
            string refName = null;
            DataEntitySpec spec;
            DynamicDataObject dataobj;
            //reference property
            object outputValue = null;
            DataObjectContainer containerobj = context.Project.GetContainerObject(container, Addin.ContainerKey) as DataObjectContainer;
            foreach (XmlNode dataEntityProperty in props.ChildNodes)
            {
                Dictionary<string, object> propValueDict = new Dictionary<string, object>();
                // Only DataEntity children, in any case, are processed; other children are
                // ignored.
                if (dataEntityProperty.Name.ToLower() == "dataentity")
                {
                    // Default type name when the Name attribute is absent. It is both the spec
                    // name and the type searched for below.
                    dataEntityName = "ExternalConnectionDataEntity";
                    attribute = dataEntityProperty.Attributes.GetNamedItem("Name");
                    if (attribute != null)
                    {
                        dataEntityName = attribute.Value;
                    }

                    //init top level spec used for construction of the dlg that is displayed in shdoc window
                    spec = new DataEntitySpec(new[] { dataEntityName });
                    spec.Exposure = ExposureLevel.Summary;
                    spec.IsParameterizable = true;

                    attribute = dataEntityProperty.Attributes.GetNamedItem("Label");
                    // The label falls back to the entity name and becomes the default Group for
                    // its properties.
                    string dataEntityLabel = attribute != null? attribute.Value : dataEntityName;

                    foreach (XmlNode propertyNode in dataEntityProperty.ChildNodes)
                    {
                        // Each Object child names the data object to sync. With several Object
                        // children, the last name wins and all their properties are merged into
                        // one dictionary.
                        if (propertyNode.Name.ToLower() == "object")
                        {
                            refName = Constants.ExternalConnectionRefType;
                            attribute = propertyNode.Attributes.GetNamedItem("Name");
                            if (attribute != null)
                            {
                                refName = attribute.Value;
                            }

                            foreach (XmlNode property in propertyNode.ChildNodes)
                            {
                                // readPropertyNode fills defaults, so FillDynamicDataObjectSpec
                                // can index every key without checks. A repeated property Name
                                // replaces the stored value.
                                Dictionary<string, string> propDict = readPropertyNode(property, dataEntityName, dataEntityLabel);
                                //continue to build NAF dataspecs which out a ReferenceProperty ValueObj
                                outputValue = FillDynamicDataObjectSpec(containerobj, propDict, spec);
                                //store the value for later retrieval
                                propValueDict[propDict["Name"]] = outputValue;

                            }
                        }
                    }
                    //process dataentities/ExternalConnectionDataEntities
                    using (context.ContainerWriteLock(container))
                    {
                        // Reset for each entity so that an object found for a previous entity is
                        // not reused.
                        dataobj = null;
                        //find the dynamicdataobject to sync
                        IEnumerable<DataObject> typedDataObjects = containerobj.GetDataObjectsByType(dataEntityName);
                        foreach (DataObject dataobject in typedDataObjects)
                        {
                            // The first object of this type whose name equals refName is reused.
                            // The spec built above is applied only when a new object has to be
                            // created.
                            if (dataobject.Name == refName)
                            {
                                dataobj = dataobject as DynamicDataObject;
                                break;
                            }
                        }
                        //if not exists then construct a new one
                        if (dataobj == null)
                        {
                            dataobj = new DynamicDataObject(spec, refName, containerobj);
                        }
                        //update all properties
                        foreach (KeyValuePair<string, object> kvp in propValueDict)
                        {
                            // Every collected value is written, whether the object was found or
                            // newly created.
                            dataobj.SetProperty(kvp.Key, kvp.Value);
                        }
                    }
                }
            }
        }

        // property dict goes from propertyname to value
        private Dictionary<string, string> readPropertyNode(XmlNode propertyNode, string dataEntityName, string dataEntityLabel)
        {
            // Name, DataType and Value are required and throw when absent. Every other key gets a
            // default, so later code can read all eleven keys without checking.
            Dictionary<string, string> propDict = new Dictionary<string, string>();
            string val;
            string label;
            string extrinsic;
            string readOnly;
            string visible;
            string min;
            string max;
            string options;
            string group;

            XmlNode attribute = GetRequiredAttribute(propertyNode, "Name");
            propDict["Name"] = attribute.Value;
            XmlNode typeAttribute = GetRequiredAttribute(propertyNode, "DataType");
            propDict["DataType"] = typeAttribute.Value;
            XmlNode valueAttribute = GetRequiredAttribute(propertyNode, "Value");
            propDict["Value"] = valueAttribute.Value;

            XmlNode valueLabel = propertyNode.Attributes.GetNamedItem("Label");
            // Label defaults to the property Name, and Group defaults to the entity label passed
            // in.
            label = valueLabel == null ? attribute.Value : valueLabel.Value;
            propDict["Label"] = label;

            XmlNode valueGroup = propertyNode.Attributes.GetNamedItem("Group");
            group = valueGroup == null ? dataEntityLabel : valueGroup.Value;
            propDict["Group"] = group;

            XmlNode valueExtrinsic = propertyNode.Attributes.GetNamedItem("IsExtrinsic");
            // The three flags default to the strings "false", "false" and "true", which later go
            // through bool.Parse.
            extrinsic = valueExtrinsic == null ? "false" : valueExtrinsic.Value;
            propDict["IsExtrinsic"] = extrinsic;

            XmlNode valueReadOnly = propertyNode.Attributes.GetNamedItem("IsReadOnly");
            readOnly = valueReadOnly == null ? "false" : valueReadOnly.Value;
            propDict["IsReadOnly"] = readOnly;

            XmlNode valueVisible = propertyNode.Attributes.GetNamedItem("IsVisible");
            visible = valueVisible == null ? "true" : valueVisible.Value;
            propDict["IsVisible"] = visible;

            XmlNode valueMin = propertyNode.Attributes.GetNamedItem("Min");
            min = valueMin == null ? "" : valueMin.Value;
            // Min and Max are stored under minValue and maxValue, and an empty string means no
            // bound.
            propDict["minValue"] = min;

            XmlNode valueMax = propertyNode.Attributes.GetNamedItem("Max");
            max = valueMax == null ? "" : valueMax.Value;
            propDict["maxValue"] = max;

            XmlNode valueOptions = propertyNode.Attributes.GetNamedItem("OptionLabels");
            options = valueOptions == null ? "" : valueOptions.Value;
            propDict["OptionLabels"] = options;

            return propDict;
        }


        /// <summary>
        /// Builds a Processing instruction. The Name child sets its name, and every other child's
        /// text is appended to Args followed by a space. With children Name=solve, Arg=-a and
        /// Arg=-b, Args becomes "-a -b ", because a null Args concatenates as empty.
        /// </summary>
        private void HandleProcessingInstruction(XmlNode node, Instruction instruction)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == "Name")
                {
                    instruction.Name = childNode.InnerText;
                }
                else
                {
                    instruction.Args += childNode.InnerText + " ";
                }
            }
            // Only Global instructions already in the list are seen, so a Global must come before
            // its Processing instructions in the file. If several match, the last one's ExePath is
            // used.
            foreach (Instruction inst in this.InstructionList)
            {
                //copy over exepath for existing global instr
                if (inst.Name == instruction.Name && inst.Type == Instruction.InstructionType.Global)
                {
                    instruction.ExePath = inst.ExePath;
                }
            }

            //for compat with DD param extraction
            instruction.Type = Instruction.InstructionType.Update;
            // Added here because ReadInstructions skips its own Add for this type.
            this._instructList.Add(instruction);
        }

        /// <summary>
        /// Adds one member to spec for the property's DataType and returns the initial value
        /// converted to that type. The type name match is case-sensitive, and an unknown name
        /// throws.
        /// </summary>
        private object FillDynamicDataObjectSpec(DataObjectContainer containerobj, Dictionary<string, string> propertyDict, DataEntitySpec spec)
        {
            string value = propertyDict["Value"];
            object outputValue = null;
            string typeName = propertyDict["DataType"];
            string name = propertyDict["Name"];
            string min = propertyDict["minValue"];
            string max = propertyDict["maxValue"];

            switch (typeName)
            {
                case "int":
                    var intSpec = new IntegerSpec<int>();
                    SetGenericSpecAttributes(intSpec, propertyDict);
                    spec.AddMember(name, intSpec);
                    // int.Parse uses the current culture here, unlike the invariant parsing in the
                    // double branch.
                    outputValue = int.Parse(value);
                    if (propertyDict["minValue"] != "")
                    {
                        intSpec.Min = int.Parse(min);
                    }
                    if (propertyDict["maxValue"] != "")
                    {
                        intSpec.Max = int.Parse(max);
                    }
                    // Non-extrinsic properties become parameterizable, and non-read-only ones get
                    // the parsed value as their default.
                    if (!bool.Parse(propertyDict["IsExtrinsic"]))
                    {
                        intSpec.IsParameterizable = true;
                    }
                    if (!bool.Parse(propertyDict["IsReadOnly"]))
                    {
                        intSpec.Default = outputValue;
                    }
                    break;
                case "double":
                    var doubleSpec = new RealSpec<double>();
                    SetGenericSpecAttributes(doubleSpec, propertyDict);
                    spec.AddMember(name, doubleSpec);
                    // The invariant culture makes "0.25" parse the same on every locale, for the
                    // value and for both bounds.
                    outputValue = double.Parse(value, CultureInfo.InvariantCulture);
                    if (propertyDict["minValue"] != "")
                    {
                        doubleSpec.Min = double.Parse(min, CultureInfo.InvariantCulture);
                    }
                    if (propertyDict["maxValue"] != "")
                    {
                        doubleSpec.Max = double.Parse(max, CultureInfo.InvariantCulture);
                    }
                    if (!bool.Parse(propertyDict["IsExtrinsic"]))
                    {
                        doubleSpec.IsParameterizable = true;
                    }
                    if (!bool.Parse(propertyDict["IsReadOnly"]))
                    {
                        doubleSpec.Default = outputValue;
                    }
                    break;
                case "string":
                    var stringSpec = new StringSpec();
                    SetGenericSpecAttributes(stringSpec, propertyDict);
                    spec.AddMember(name, stringSpec);
                    // Strings get no bounds, parameterizable flag or default.
                    outputValue = value;
                    break;
                case "quantity":
                    var quantitySpec = new QuantitySpec();
                    SetGenericSpecAttributes(quantitySpec, propertyDict);
                    spec.AddMember(name, quantitySpec);
                    // Quantity bounds are kept as the raw strings, without parsing.
                    outputValue = new Quantity(value);
                    if (propertyDict["minValue"] != "")
                    {
                        quantitySpec.Min = min;
                    }
                    if (propertyDict["maxValue"] != "")
                    {
                        quantitySpec.Max = max;
                    }
                    if (!bool.Parse(propertyDict["IsExtrinsic"]))
                    {
                        quantitySpec.IsParameterizable = true;
                    }
                    if (!bool.Parse(propertyDict["IsReadOnly"]))
                    {
                        quantitySpec.Default = outputValue;
                    }
                    break;
                case "bool":
                    var boolSpec = new BooleanSpec();
                    SetGenericSpecAttributes(boolSpec, propertyDict);
                    spec.AddMember(name, boolSpec);
                    outputValue = bool.Parse(value);
                    break;
                case "option":
                    var optionSpec = new OptionSpec();
                    SetGenericSpecAttributes(optionSpec, propertyDict);
                    // Value holds the choices separated by commas. For example, "low,medium,high"
                    // gives three options, and the initial value is a one-element array holding
                    // "low".
                    string[] options = this.convertStringToArray(value);
                    optionSpec.Options = options;
                    if (propertyDict["OptionLabels"] != "")
                    {
                        optionSpec.OptionLabels = this.convertStringToArray(propertyDict["OptionLabels"]);
                    }
                    spec.AddMember(name, optionSpec);
                    string[] output = new string[] { options[0] };
                    outputValue = output;
                    break;
                // data references are treated as object references
                case "DataReference":
                case "Melmedex.Core.DataModel.DataReference":
                    // Only these two labels reach this branch, so after this step typeName is
                    // always the full name with no assembly part.
                    if (typeName == "DataReference")
                    {
                        typeName = "Melmedex.Core.DataModel." + typeName;
                    }

                    if (!typeName.Contains(","))
                    {
                        // Adds an assembly taken from the text before the second dot. groups[0] is
                        // the whole match, so "Melmedex.Core.DataModel.DataReference" gives
                        // "Melmedex.Core", which is then mapped to "Melviren.Core".
                        GroupCollection groups = Regex.Match(typeName, @"^([^\.]+)\.([^\.]+)").Groups;
                        if (groups.Count == 3)
                        {
                            String possibleAssemblyName = groups[0].Value;
                            if (possibleAssemblyName.Equals("Melmedex.Core"))
                            {
                                possibleAssemblyName = "Melviren.Core";
                            }
                            typeName = typeName + ", " + possibleAssemblyName;
                        }
                        else
                        {
                            throw new Exception("Unqualified dataType " + typeName +
                                " specified in ExternalConnector config file.");
                        }
                    }

                    // Type.GetType returns null when the type or its assembly cannot be found, and
                    // that is turned into a configuration error.
                    Type target = Type.GetType(typeName);
                    if (target == null)
                    {
                        throw new Exception("Invalid type " + typeName + " specified for Object in ExternalConnector config file.");
                    }

                    var obj = SpecFactory.CreateDataSpec(target);
                    SetGenericSpecAttributes(obj, propertyDict);
                    spec.AddMember(name, obj);

                    // Value must be Type:Name with exactly one colon. For example,
                    // "Material:Steel" gives the pair (Material, Steel), while text with no colon
                    // or with two colons fails.
                    GroupCollection vals = Regex.Match(value, @"^([^:]+):([^:]+)$").Groups;
                    TypeNamePair dref;
                    if (vals.Count == 3)
                    {
                        dref = new TypeNamePair(vals[1].Value, vals[2].Value);
                    }
                    else
                    {
                        throw new Exception("Invalid DataReferenceProp DataType" + value + 
                            " specified for Object in ExternalConnector config file.");
                    }

                    DataObject dataobj;
                    try
                    {
                        // Any lookup failure is rethrown as a message naming the value, and the
                        // original exception is not kept.
                        dataobj = containerobj.GetDataObject(dref);
                    }
                    catch (Exception)
                    {
                        throw new Exception("Invalid DataReferenceProp Value " + value +
                            " specified for Object in ExternalConnector config file.");
                    }
                    // The property value is a reference to the found object, not the object
                    // itself.
                    outputValue = dataobj.GetDataReference();
                    break;
                default:
                    throw new Exception("Invalid DataType " + typeName + " specified for Object in ExternalConnector config file.");
            }
            return outputValue;
        }

        /// <summary>
        /// Copies Label and Group, then maps the three flags: read-only gives ReadOnly access,
        /// extrinsic gives Internal usage, and invisible gives Detail exposure. bool.Parse throws
        /// if a flag is not true or false text.
        /// </summary>
        private void SetGenericSpecAttributes(DataSpec spec, Dictionary<string, string> propDict)
        {

            spec.Label = propDict["Label"];
            spec.Group = propDict["Group"];
            if (bool.Parse(propDict["IsReadOnly"]))
            {
                spec.Access = SpecAccess.ReadOnly;
            }

            if (bool.Parse(propDict["IsExtrinsic"]))
            {
                spec.Usage = SpecUsage.Internal;
            }

            if (!bool.Parse(propDict["IsVisible"]))
            {
                spec.Exposure = ExposureLevel.Detail;
            }

        }

        /// <summary>
        /// Splits on commas without trimming. An empty string gives one empty element, and "a, b"
        /// gives "a" and " b".
        /// </summary>
        private string[] convertStringToArray(String value)
        {
            ArrayList list = new ArrayList();
            list.AddRange(value.Split(new char[] { ',' }));
            return list.ToArray(typeof(string)) as string[];
        }

        // creates an addin configuration xml file in the specified location
        internal void SaveCurrentConfiguration(IFullContext context, DataContainerReference container, string file)
        {
            // Writes a file in the layout ReadInstructions reads: a Configuration root, then an
            // Init instruction carrying the ParameterParsingRules, then one Instruction per entry
            // of the external connection object.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = false;

            // The writer is disposed on leaving, so an exception before Close still releases the
            // file, though it may be left partly written.
            using XmlWriter writer = XmlWriter.Create(file, settings);
            writer.WriteStartDocument();
            writer.WriteStartElement("Configuration");
            writer.WriteStartElement("Instructions");

            writer.WriteStartElement("Instruction");
            writer.WriteAttributeString("Type", "Init");

            writer.WriteStartElement("ParameterParsingRules");
            IEnumerable<DataReference> refs;
            // The read lock covers only fetching the references; each Parameter is built from its
            // reference after the lock is released.
            using (context.ContainerReadLock(container))
            {
                refs = context.Project.GetDataReferencesByType(container, "ParameterAdapter");
            }
            foreach (DataReference reference in refs)
            {
                Parameter myParam = new Parameter(context, reference);
                writer.WriteStartElement("Parameter");
                writer.WriteAttributeString("Name", myParam.Name);
                // The enum name is written, for example Input. The reader lower-cases it, so only
                // Input reads back as an input parameter.
                writer.WriteAttributeString("Type", myParam.Type.ToString());

                writer.WriteStartElement("Rule");
                writer.WriteAttributeString("Type", "File");
                writer.WriteValue(myParam.FileName);
                writer.WriteEndElement();

                // Precision and SkipOccurrences rules are emitted only when positive, while File,
                // PreString, DataType and StartLine are always written. The rule type names are
                // ones the parser matches lower-cased.
                if (myParam.Precision > 0)
                {
                    writer.WriteStartElement("Rule");
                    writer.WriteAttributeString("Type", "Precision");
                    writer.WriteValue(myParam.Precision.ToString());
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("Rule");
                writer.WriteAttributeString("Type", "PreString");
                writer.WriteValue(myParam.PreString);
                writer.WriteEndElement();

                writer.WriteStartElement("Rule");
                writer.WriteAttributeString("Type", "DataType");
                writer.WriteString(myParam.ValueType.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("Rule");
                writer.WriteAttributeString("Type", "StartLine");
                writer.WriteString(myParam.StartLine.ToString());
                writer.WriteEndElement();

                if (myParam.SkipOccurances > 0)
                {
                    writer.WriteStartElement("Rule");
                    writer.WriteAttributeString("Type", "SkipOccurrences");
                    writer.WriteValue(myParam.SkipOccurances.ToString());
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
            // Closes ParameterParsingRules and then the Init Instruction.
            writer.WriteEndElement();
            writer.WriteEndElement();

            ExternalConnectionDataObject eco;
            //locking
            using (context.ContainerWriteLock(container))
            {
                // Uses the first external connection reference in the container, and the bound
                // object's InstructionList supplies the remaining instructions.
                DataReference ecRef = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(container, Constants.ExternalConnectionRefType));
                eco = context.Project.Bind<ExternalConnectionDataObject>(ecRef);
            }

            foreach (Instruction inst in eco.InstructionList)
            {
                writer.WriteStartElement("Instruction");
                writer.WriteAttributeString("Type", inst.Type.ToString());

                writer.WriteStartElement("Name");
                writer.WriteString(inst.Name);
                writer.WriteEndElement();

                // Name is always written, while ExePath, Args and Script are written only when not
                // null. No other instruction field is saved.
                if (inst.ExePath != null)
                {
                    writer.WriteStartElement("ExePath");
                    writer.WriteString(inst.ExePath);
                    writer.WriteEndElement();
                }

                if (inst.Args != null)
                {
                    writer.WriteStartElement("Args");
                    writer.WriteString(inst.Args);
                    writer.WriteEndElement();
                }

                if (inst.Script != null)
                {
                    writer.WriteStartElement("Script");
                    writer.WriteString(inst.Script);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
            // Closes Instructions; the next end closes Configuration.
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Copies one referenced file into the addin's Ext directory for this container, and does
        /// nothing when Container is null.
        /// </summary>
        internal static void copyFileIntoSystemDirectory(string workingDirectory, string FilePath /*relative to cwd or abs path*/, DataContainerReference Container)
        {
            if (Container != null)
            {
                //FilePath could be rail or it could be rel. The source  and dest for the file copy might both contain dirs
                //(which needs to be preserved by the copy)
                string source = workingDirectory == null ? FilePath : Path.Combine(workingDirectory, FilePath);
                string dirNameInProject = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(Container);
                string targetDir = Path.Combine(CurrentContext.AsQueryContext.Project.FileManager.GetActiveAddinDirectoryPath(dirNameInProject, "Ext"));
                string dest = targetDir;
                //determine rail, is so copy no further, if not proceed
                if (!Path.IsPathRooted(FilePath))
                {
                    //the second part needs to be rel, for we need to preserve its dirs
                    if (!String.IsNullOrEmpty(Path.GetDirectoryName(FilePath)))
                    {
                        // A relative path keeps its folders. For example, "scripts/run.py" goes
                        // into targetDir/scripts, while "run.py" or an absolute path goes straight
                        // into targetDir.
                        dest = Path.Combine(dest, Path.GetDirectoryName(FilePath));
                    }
                }
                CopyFileCommand.InvokeAndWait(null, source, dest, true, false);
            }
        }

        /// <summary>
        /// Records one file attribute of a GUI operation under the key type and, with createProps,
        /// declares it as an internal string member of spec. spec may be null when createProps is
        /// false, because it is then neither read nor changed.
        /// </summary>
        private DataEntitySpec prepareConfigurationFile(bool createProps, bool copyFiles, string value, string localWorkDir, Dictionary<string, object> propDict, DataEntitySpec spec, DataContainerReference container, string type)
        {
            string cmd = createProps ? value : Addin.GetFilePathIfNotRooted(value);
            // A rooted cmd is kept as is by Path.Combine. Otherwise it joins localWorkDir, so
            // C:\work and "run.py" give C:\work\run.py.
            string actualFilePath = Path.Combine(localWorkDir, cmd);
            propDict[type] = actualFilePath;
            if (copyFiles)
            {
                // The copy uses the same localWorkDir as the stored path, so the file lands under
                // the folders its relative path names.
                ConfigFile.copyFileIntoSystemDirectory(localWorkDir, cmd, container);
            }
            if (createProps)
            {
                var axutSpec = new StringSpec();
                axutSpec.Usage = SpecUsage.Internal;
                spec.AddMember(type, axutSpec);
            }
            return spec;
        }
    }
}
