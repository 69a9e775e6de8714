/*
 * Holds one system's descriptive fields, fixed at construction, and its components in the order
 * AddComponent receives them, with no check for duplicates or null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Utilities
{
    /// <summary>
    /// One custom system read from a system definition file: its names, image, toolbox group and
    /// components, from which CustomSystemConfigurationProcessor registers the templates.
    /// </summary>
    internal class WorkbenchSystem
    {
        private readonly List<WorkbenchComponent> _components = new List<WorkbenchComponent>();

        public WorkbenchSystem(string name, string displayText, string abbreviation, string imageName, string toolBoxGroup)
        {
            Name = name;
            DisplayText = displayText;
            Abbreviation = abbreviation;
            ImageName = imageName;
            ToolBoxGroup = toolBoxGroup;
        }

        public string Name { get; private set; }
        public string DisplayText { get; private set; }
        public string Abbreviation { get; private set; }
        public string ImageName { get; private set; }
        public string ToolBoxGroup { get; private set; }

        public ReadOnlyCollection<WorkbenchComponent> Components
        {
            // The view wraps the live list, so callers cannot add through it, and components added
            // later appear in views already handed out.
            get { return _components.AsReadOnly(); }
        }

        public void AddComponent(WorkbenchComponent component)
        {
            // Stores the component reference itself, so later additions to that component are seen
            // through this system.
            _components.Add(component);
        }
    }
}
