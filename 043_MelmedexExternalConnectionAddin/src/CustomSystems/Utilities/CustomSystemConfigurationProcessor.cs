/*
 * Reads custom system definitions from XML files found in the subfolders of a user directory and
 * an install directory, builds a WorkbenchSystem with its components, inputs, outputs and
 * instructions for each, and registers matching component and system templates in the load
 * context's template repository. The constructor only collects file paths; ProcessConfigurations
 * must then be called to parse every file and create the templates. Along the way it fills the
 * static collections on Utilities with image directories, per-template configuration file paths
 * and ComponentTemplateInformation entries. Names that already exist in the repository, or that
 * were registered earlier in the same pass, are skipped, so the first definition of a name wins.
 */
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Utilities
{
    class CustomSystemConfigurationProcessor
    {
        /// <summary>
        /// The file list is built once, here, so XML files added to the folders after construction
        /// are not seen by this instance.
        /// </summary>
        public CustomSystemConfigurationProcessor(AddinLoadContext context)
        {
            _context = context;

            _configurationFiles = new List<string>();
            DiscoverSystemConfigurationFiles();
        }

        /// <summary>
        /// Only the immediate subfolders of each root are scanned, and only their top-level *.xml
        /// files; XML files placed directly in a root folder are ignored. The user folder is
        /// scanned before the install folder, so a user system or component with the same name as
        /// an installed one is processed first and takes the template name. Every subfolder is also
        /// recorded as a custom image directory, whether or not it holds any XML.
        /// </summary>
        void DiscoverSystemConfigurationFiles()
        {
            var userFolder = Addin.GetCustomSystemsUserDir();
            if (Directory.Exists(userFolder))
            {
                foreach (var subdir in Directory.EnumerateDirectories(userFolder))
                {
                    Utilities.customImageDirectories.Add(subdir);
                    _configurationFiles.AddRange(Directory.GetFiles(subdir, "*.xml"));
                }
            }

            {
                var installFolder = Addin.GetCustomSystemsInstallDir();
                if (Directory.Exists(installFolder))
                {
                    foreach (var subdir in Directory.EnumerateDirectories(installFolder))
                    {
                        Utilities.customImageDirectories.Add(subdir);
                        _configurationFiles.AddRange(Directory.GetFiles(subdir, "*.xml"));
                    }
                }
            }
        }

        public void ProcessConfigurations()
        {
            // All systems from all files are gathered first, and templates are created only once
            // every file has been read.
            var systems = new List<WorkbenchSystem>();

            foreach (var file in _configurationFiles)
            {
                var configDocument = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by a configuration file
                // are not fetched.
                configDocument.XmlResolver = null;

                // A malformed file is reported and skipped, so the remaining files are still read.
                try
                {
                    // Only XmlException is caught below; other exceptions thrown while loading are
                    // not handled in this method.
                    configDocument.Load(file);
                }
                catch (XmlException)
                {
                    Melmedex.Core.Framework.Session.PublishError(
                        null,
                        "External Connection System Registration",
                        "External Connection",
                        Message.Format("{0} could not be read as a system configuration file.", file),
                        "",
                        null);
                    continue;
                }
                // An absolute path of "/System" matches only the document element, so each file
                // contributes at most one system, and a file whose root has another name
                // contributes none.
                foreach (XmlNode systemNode in configDocument.SelectNodes("/System"))
                {
                    // Any missing attribute leaves its value as an empty string, and attributes
                    // with other names are ignored; the same pattern is used for components,
                    // inputs and instructions below.
                    string systemName = "";
                    string systemDisplayText = "";
                    string systemNameAbbreviation = "";
                    string systemImageName = "";
                    string systemToolBoxGroup = "";

                    foreach (XmlAttribute attribute in systemNode.Attributes)
                    {
                        switch (attribute.Name)
                        {
                            case "name":  systemName = attribute.Value;  break;
                            case "displayText":  systemDisplayText = attribute.Value;  break;
                            case "abbreviation":  systemNameAbbreviation = attribute.Value;  break;
                            case "imageName":  systemImageName = attribute.Value;  break;
                            case "toolboxGroup":  systemToolBoxGroup = attribute.Value;  break;
                        }
                    }

                    var newSystem = new WorkbenchSystem(systemName, systemDisplayText, systemNameAbbreviation, systemImageName, systemToolBoxGroup);

                    foreach (XmlNode componentNode in systemNode.SelectNodes("Components/Component"))
                    {
                        string name = "";
                        string displayText = "";
                        string imageName = "";
                        string configurationFilePath = "";

                        foreach (XmlAttribute attribute in componentNode.Attributes)
                        {
                            switch (attribute.Name)
                            {
                                case "name":  name = attribute.Value;  break;
                                case "displayText":  displayText = attribute.Value;  break;
                                case "imageName":  imageName = attribute.Value;  break;
                                case "config":  configurationFilePath = attribute.Value;  break;
                            }
                        }

                        // if we can't locate the component configuration file, try relative path
                        if (! File.Exists(configurationFilePath))
                        {
                            string directory = Path.GetDirectoryName(file);
                            string newName = Path.Combine(directory, configurationFilePath);

                            if (File.Exists(newName))
                            {
                                configurationFilePath = newName;
                            }
                        }

                        var newWorkbenchComponent = new WorkbenchComponent(name, displayText, imageName, configurationFilePath);

                        foreach (XmlNode inputNode in componentNode.SelectNodes("Inputs/Input"))
                        {
                            string dataType = "";

                            foreach (XmlAttribute attribute in inputNode.Attributes)
                            {
                                switch (attribute.Name)
                                {
                                    case "dataType":  dataType = attribute.Value;  break;
                                }
                            }

                            // An Input element's text is its name; an empty name is passed on as
                            // an empty string, which CreateTemplates later treats as an optional
                            // input rather than a named one.
                            string inputName = inputNode.InnerText;
                            newWorkbenchComponent.AddInput(!string.IsNullOrEmpty(inputName) ? inputName : string.Empty, dataType);
                        }

                        foreach (XmlNode outputNode in componentNode.SelectNodes("Outputs/Output"))
                        {
                            string outputName = outputNode.InnerText;
                            newWorkbenchComponent.AddOutput(outputName);
                        }

                        foreach (XmlNode instructionNode in componentNode.SelectNodes("Instructions/Instruction"))
                        {
                            // These stay Undefined when the attribute is absent. When the
                            // attribute is present but cannot be parsed, Enum.TryParse writes the
                            // enum's default (zero) value; the overload used is case-sensitive and
                            // also accepts numeric strings.
                            InstructionEvent instructionEvent = InstructionEvent.Undefined;
                            InstructionType instructionType = InstructionType.Undefined;

                            string executionFile = "";
                            foreach (XmlAttribute attribute in instructionNode.Attributes)
                            {
                                switch (attribute.Name)
                                {
                                    case "event":
                                        System.Enum.TryParse(attribute.Value, out instructionEvent);
                                        break;
                                    case "type":
                                        System.Enum.TryParse(attribute.Value, out instructionType);
                                        break;
                                    case "file":
                                        // The instruction file is always combined with the XML
                                        // file's folder; Path.Combine returns the attribute
                                        // unchanged when it is already an absolute path.
                                        executionFile = Path.Combine(Path.GetDirectoryName(file), attribute.Value);

                                        if (! File.Exists(executionFile))
                                        {
                                            // A missing file is only reported; the instruction is
                                            // still added below with that path.
                                            Melmedex.Core.Framework.Session.PublishError(
                                                null,
                                                "External Connection System Registration",
                                                "External Connection",
                                                Message.Format("{0} could not be located within the {1} system folder.", executionFile, newSystem.Name),
                                                "",
                                                null);
                                        }
                                        break;
                                }
                            }

                            // Instructions are added even when some attributes are absent,
                            // carrying whatever defaults were left.
                            newWorkbenchComponent.AddInstruction(instructionEvent, instructionType, executionFile);
                        }

                        newSystem.AddComponent(newWorkbenchComponent);
                    }

                    systems.Add(newSystem);
                }
            }

            CreateTemplates(systems);
        }

        /// <summary>
        /// Seeds name lists from the repository so that templates created by earlier loads, or
        /// earlier in this pass, are not added again. A system is skipped entirely if its template
        /// name exists; otherwise each of its components is skipped individually when its template
        /// already exists, and such components are then left out of this system's component name
        /// lists.
        /// </summary>
        private void CreateTemplates(IEnumerable<WorkbenchSystem> systems)
        {
            var existingComponentNames = new List<string>();
            var existingSystemNames = new List<string>();
            foreach (var template in _context.TemplateRepository.ComponentTemplates)
            {
                existingComponentNames.Add(template.Name);
            }

            foreach (var template in _context.TemplateRepository.SystemTemplates)
            {
                existingSystemNames.Add(template.Name);
            }

            foreach (var system in systems)
            {
                // For example, a system named "Foo" gets the template name "FooTemplate";
                // components follow the same rule.
                var displayName = string.Format("{0}{1}", system.Name, TemplateSuffix);
                if (! existingSystemNames.Contains(displayName))
                {
                    var componentTemplateNames = new List<string>();
                    var componentNames = new List<string>();

                    foreach (var component in system.Components)
                    {
                        var componentName = string.Format("{0}{1}", component.Name, TemplateSuffix);

                        if (!existingComponentNames.Contains(componentName))
                        {
                            // Maps the component template name to its configuration file path; an
                            // entry left from an earlier load under the same name is overwritten.
                            if (Utilities.componentTemplateConfiguration.ContainsKey(componentName))
                            {
                                Utilities.componentTemplateConfiguration[componentName] = component.ConfigurationFilePath;
                            }
                            else
                            {
                                Utilities.componentTemplateConfiguration.Add(componentName, component.ConfigurationFilePath);
                            }

                            var info = new ComponentTemplateInformation(componentName);
                            info.AddInstructions(component.Instructions);

                            var requiredInputsList = new List<RequiredInput>();
                            var requiredInputsInputCollection = new List<List<RequiredInput>>();

                            // Each named input becomes its own single-entry group. If any input
                            // has an empty name, one extra empty group is appended, at most once.
                            // For example, inputs "A", "B" and "" give [[A], [B], []]; inputs "A"
                            // and "B" alone give [[A], [B]].
                            var optionalInputPresent = false;
                            foreach (var input in component.Inputs)
                            {
                                var reqInput = new List<RequiredInput>();

                                if (! string.IsNullOrEmpty(input.Key))
                                {
                                    // Records the input name together with the data type read from
                                    // its dataType attribute.
                                    info.SetInputAndDataType(input.Key, input.Value);

                                    reqInput.Add(new RequiredInput(input.Key, 1));
                                    requiredInputsInputCollection.Add(reqInput);
                                }
                                else
                                {
                                    optionalInputPresent = true;
                                }
                            }

                            if (optionalInputPresent)
                            {
                                requiredInputsInputCollection.Add(requiredInputsList);
                            }

                            // Every custom component is registered with the same set of generic
                            // transfer commands and queries, so components differ only in their
                            // name, inputs, outputs, display text and image.
                            _context.TemplateRepository.AddComponentTemplate(componentName)
                                 .SetRequiredInputTypes(requiredInputsInputCollection)
                                 .SetShowOptionToAlwaysBePartOfDpUpdate(true)
                                 .SetCreatingCommand(typeof(ExternalConnectionAddin.CustomSystems.Commands.CreateGenericTransferComponentCommand))
                                 .SetUpdateCommand(typeof(ExternalConnectionAddin.CustomSystems.Commands.UpdateGenericTransferComponentCommand))
                                 .SetComponentPropertyDataQuery(typeof(ExternalConnectionAddin.CustomSystems.Queries.GetGenericTransferComponentPropertiesQuery))
                                 .SetComponentStatusQuery(typeof(ExternalConnectionAddin.CustomSystems.Queries.GetGenericTransferComponentStatusQuery))
                                 .SetDataSourceListChangedCommand(typeof(ExternalConnectionAddin.CustomSystems.Commands.GenericTransferSourcesChangedCommand))
                                 .SetCreateAllProvidesConnectionsToNewSystem(true)
                                 .SetCanUseTransferDataQuery(typeof(ExternalConnectionAddin.CustomSystems.Queries.CanTransferGenericTransferDataQuery))
                                 .SetRefreshCommand(typeof(ExternalConnectionAddin.CustomSystems.Commands.RefreshGenericTransferComponentCommand))
                                 .SetDuplicateContainerCommand(typeof(ExternalConnectionAddin.CustomSystems.Commands.DuplicateGenericTransferComponentCommand))
                                 .SetResetCommand(typeof(ExternalConnectionAddin.CustomSystems.Commands.ResetGenericTransferComponentCommand))
                                 .SetDeletingCommand(typeof(ExternalConnectionAddin.CustomSystems.Commands.DeleteGenericTransferComponentCommand))
                                 .SetOutputTypes(component.Outputs)
                                 .SetDisplayName(component.DisplayText)
                                 .SetIsShareable(false)
                                 .SetComponentImageName(component.ImageName);

                            // Adding the name here keeps a later system in the same pass that
                            // reuses this component name from registering it a second time.
                            componentTemplateNames.Add(componentName);
                            existingComponentNames.Add(componentName);
                            componentNames.Add(component.DisplayText);

                            // The information, including the component's instructions and input
                            // data types, is kept alongside the template that was just registered.
                            Utilities.componentTemplateInfo.Add(info);
                        }
                    }

                    // Every component template listed for the system is also marked as required. A
                    // system whose components were all skipped is still registered, with empty
                    // lists.
                    _context.TemplateRepository.AddSystemTemplate(displayName)
                                                .SetToolboxGroup(system.ToolBoxGroup)
                                                .SetComponentTemplateNames(componentTemplateNames)
                                                .SetComponentNames(componentNames)
                                                .SetRequiredComponentTemplateNames(componentTemplateNames.ToArray())
                                                .SetSystemTypeAbbreviation(system.Abbreviation)
                                                .SetDefaultSystemName(system.DisplayText)
                                                .SetToolboxDisplayText(system.DisplayText)
                                                .SetImage(system.ImageName);
                    // Recording the name keeps a later system with the same name, for example from
                    // the install folder, from being registered over this one.
                    existingSystemNames.Add(displayName);
                }
            }
        }

        internal static string ExternalConnectionToolBoxGroupName = "External Connection Systems";
        /// <summary>
        /// Appended to both system and component names to form their template names.
        /// </summary>
        internal static string TemplateSuffix = "Template";

        /// <summary>
        /// Supplies the template repository that CreateTemplates reads and writes.
        /// </summary>
        AddinLoadContext _context;

        /// <summary>
        /// Filled only by the constructor and read by ProcessConfigurations, in discovery order.
        /// </summary>
        List<string> _configurationFiles;
    }
}
