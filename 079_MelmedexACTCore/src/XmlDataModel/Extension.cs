namespace Melmedex.ACT.Core.XmlDataModel
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.System;
    using Melmedex.ACT.Core.XmlDataModel.Application;
    using Melmedex.ACT.Core.XmlDataModel.UI;

    /// <summary>
    /// Definition of the extension.<br/>
    /// The extension file always starts with this tag.
    /// </summary>
    [XmlTag("Extension", Description = "Definition of the extension.<br/>The extension file always starts with this tag.")]
    [PublishedApplication("All")]
    public class Extension : Tag
    {
        #region Properties
        /// <summary>
        /// Extension name. It is not used.
        /// </summary>
        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        /// <summary>
        /// Extension minor version. [Recommended]
        /// </summary>
        [XmlAttribute("minorversion", DefaultValue = 0)]
        public int MinorVersion { get; set; }

        /// <summary>
        /// Extension version. [Recommended]
        /// </summary>
        [XmlAttribute("version", DefaultValue = 1)]
        public int Version { get; set; }

        /// <summary>
        /// Specify extension local path which contains the logo of the extension.
        /// </summary>
        [XmlAttribute("icon", DefaultValue = "")]
        [XmlResource(MimeTypeFilter = "image")]
        public string Icon { get; set; }

        /// <summary>
        /// Protects the extension against editing.
        /// </summary>
        [XmlAttribute("masked", DefaultValue=false, Public=false)]
        public bool Masked { get; set; }

        /// <summary>
        /// If true, this extension will be loaded when Workbench starts up. 
        /// However, the extension may not be loaded if the licensing is insufficient. 
        /// You can force the full extension loading providing the extension is valid 
        /// by changing the extension load policy to "Always Load" in the user interface. 
        /// If false, the extension will not be loaded when Workbench starts up, 
        /// but will be loaded with the defined automation load policy.
        /// </summary>
        [XmlAttribute("loadAsDefault", DefaultValue=false, Public=false)]
        public bool LoadAsDefault { get; set; }

        /// <summary>
        /// If true, the python files will be available from the debugger.
        /// </summary>
        [XmlAttribute("debug", DefaultValue=false, Public=true)]
        public bool Debug { get; set; }

        /// <summary>
        /// If false, the (external and not accessible from the specification) python files will not be analyzed by the python interpreter.<br/>
        /// If true, the python files will be read and the definition will be extracted from them (xmlTagDef, etc).
        /// </summary>
        [XmlAttribute("ReadPythonFiles", Public=false, DefaultValue=true)]
        public bool ReadPythonFiles { get; set; }

        /// <summary>
        /// When this attribute is set to true, the extension will invoke the native callback called
        /// "Initialize_<extension_name>" if available in an assembly.<br/>
        /// When the assembly is loaded, the native methods will be bound as native callbacks.<br/>
        /// This is a way to inject native code in the extension.<br/>
        /// When false, the extension will behave as a normal extensions.
        /// </summary>
        [XmlAttribute("isNative", DefaultValue = false, Public=false)]
        public bool IsNative { get; set; }

        /// <summary>
        /// Self-identification of the author of the extension.
        /// </summary>
        [PublishedApplication("All")]
        [XmlTag("author", Description = "Author of the extension.", ValueName = "authorName")]
        public string Author { get; set; }

        /// <summary>
        /// General description of the extension.
        /// </summary>
        [XmlTag("description", Description="Description of the extension.", ValueName="description")]
        [PublishedApplication("All")]
        public string Description { get; set; }

        /// <summary>
        /// Unique identifier of the application for the MELMEDEX App Store. The format must be: author_shortname.
        /// </summary>
        [XmlTag("appStoreId", Description="Unique identifier of the application for the MELMEDEX App Store. The format must be: author_shortname.", ValueName="appStoreId")]
        [PublishedApplication("All")]
        public string AppStoreId { get; set; }

        /// <summary>
        /// List of directories containing the images used in the UI.
        /// </summary>
        [PublishedApplication("All")]
        [XmlChildrenTags]
        public List<ImageDirectory> ImageDirectory { get; set; }
      
        /// <summary>
        /// List of assemblies used to implement callbacks.
        /// </summary>
        [XmlChildrenTags]
        public List<Assembly> Assemblies { get; set; }

        /// <summary>
        /// Unique identifier.
        /// </summary>
        [XmlChildrenTags]
        public Guid Guid { get; set; }

        /// <summary>
        /// List of licenses used by this extension.
        /// </summary>
        [XmlChildrenTags]
        public Licenses Licenses { get; set; }
       
        /// <summary>
        /// List of python scripts.
        /// </summary>
        [XmlChildrenTags]
        public List<Script> Scripts { get; set; }

        /// <summary>
        /// Contains the definitions of simulation objects.
        /// </summary>
        [XmlChildrenTags]
        public List<SimData> SimDatas { get; set; }

        /// <summary>
        /// Contains the definitions of graphical user interfaces.
        /// </summary>
        [XmlChildrenTags]
        public List<Interface> Interfaces { get; set; }

        /// <summary>
        /// Contains the definitions of templates.
        /// </summary>
        [XmlChildrenTags]
        public List<Templates> Templates { get; set; }

        /// <summary>
        /// Contains the definitions of wizards.
        /// </summary>
        [XmlChildrenTags]
        public List<Wizard> Wizards { get; set; }

        /// <summary>
        /// Contains the definitions of applications.
        /// </summary>
        [XmlChildrenTags]
        public List<CustomApplication> Applications { get; set; }

        /// <summary>
        /// Contains the definitions of custom UI.
        /// </summary>
        [XmlChildrenTags]
        public List<UIDefinition> UIDefinitions { get; set; }

        #region Workflow
        /// <summary>
        /// Workflows collection.
        /// </summary>
        [XmlChildrenTags]
        public List<Workflow> Workflows { get; set; }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Get the list of supported contexts.
        /// </summary>
        /// <returns>The collection of supported contexts.</returns>
        public IEnumerable<string> GetContexts()
        {
            // Contexts are gathered from simulation data, interfaces, wizards, workflows, each
            // wizard step and applications, in that order. A null Contexts array on any element
            // counts as empty, but the collections themselves (SimDatas, Interfaces, Wizards,
            // Workflows, Applications) must be non-null, and each wizard's Steps must be non-null,
            // or enumeration throws. Step contexts are taken one per step rather than as arrays.
            // Null and empty names are dropped and duplicates are removed with ordinal string
            // comparison, so "Mechanical" and "mechanical" both remain. Distinct keeps the first
            // occurrence, so the result follows source order: for SimDatas declaring
            // {"Mechanical"} and an Interface declaring {"Mechanical","Project"}, the result is
            // "Mechanical", "Project". The query is lazy and is re-evaluated each time it is
            // enumerated, so later changes to the lists show up in the result.
            return SimDatas.SelectMany(s=>(s.Contexts==null)?new string[] { }:s.Contexts)
                .Concat(Interfaces.SelectMany(i=>(i.Contexts==null)?new string[] { }:i.Contexts))
                .Concat(Wizards.SelectMany(w=>(w.Contexts==null)?new string[] { }:w.Contexts))
                .Concat(Workflows.SelectMany(w=>(w.Contexts==null)?new string[] { }:w.Contexts))
                .Concat(Wizards.SelectMany(w=>w.Steps.Select(s=>s.Context)))
                .Concat(Applications.SelectMany(w => (w.Contexts == null) ? new string[] { } : w.Contexts))
                .Where(ctx=>!string.IsNullOrEmpty(ctx)).Distinct();
        }
        #endregion
    }
}
