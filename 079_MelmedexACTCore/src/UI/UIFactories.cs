/*
 * Keeps process-wide static registries of layout and component definitions keyed by name, plus a
 * per-type cache of component definitions built from UIComponentAttribute. The static constructor
 * seeds both name registries from the default definitions before any other member runs. Extensions
 * then add their layouts and components through RegisterFromExtension and remove them again by
 * matching the owning Extension reference. Layout registration lets a later definition replace an
 * earlier one with the same identifier, whereas a repeated component name throws. Name lookups
 * return null when nothing matches. GetComponentDefinitionOf builds a definition from attributes
 * on first request and caches it.
 */
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Core.Locale;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// Factory used for creating data model associated to UI
    /// </summary>
    public class UIFactories
    {
        /// <summary>
        /// Layouts keyed by GetIdentifier(); a later registration under the same identifier
        /// overwrites the stored entry.
        /// </summary>
        private static readonly Dictionary<string, LayoutDefinition> _layouts;
        /// <summary>
        /// Component definitions keyed by Definition.Name; names are unique here, and a definition
        /// with an empty name is never stored.
        /// </summary>
        private static readonly Dictionary<string, ComponentDefinition> _componentsByName;
        /// <summary>
        /// Cache filled by GetComponentDefinitionOf on the first successful lookup of each type;
        /// nothing in this class removes entries, and the definitions stored here are not in
        /// _componentsByName.
        /// </summary>
        private static readonly Dictionary<Type, ComponentDefinition> _definitionsByReflection;

        static UIFactories()
        {
            _layouts = new Dictionary<string, LayoutDefinition>();
            _componentsByName = new Dictionary<string, ComponentDefinition>();
            _definitionsByReflection = new Dictionary<Type, ComponentDefinition>();

            // Components are registered before layouts. A repeated default component name throws
            // inside this static constructor, which the runtime reports as a
            // TypeInitializationException on first use of the class.
            foreach (var definition in DefaultComponentDefinitions.GetDefinitions())
            {
                RegisterComponentDefinition(definition);
            }

            foreach (var definition in DefaultLayouts.GetDefinitions())
            {
                RegisterLayoutDefinition(definition);
            }
        }

        #region Public Method

        /// <summary>
        /// Add new definition from an extension
        /// </summary>
        /// <param name="extension">Extension to register</param>
        public static void RegisterFromExtension(Extension extension)
        {
            // Each UIDefinition contributes its layouts, then its component definitions. If a
            // component name is already taken, the exception leaves this extension's earlier
            // layouts and components registered.
            foreach(UIDefinition uiDefinition in extension.DataModel.UIDefinitions)
            {
                foreach(Layout layout in uiDefinition.Layouts)
                {
                    // Recording the owning extension is what lets UnregisterFromExtension find
                    // this entry later.
                    LayoutDefinition definition = new LayoutDefinition { Extension = extension, Layout = layout};
                    RegisterLayoutDefinition(definition);
                }

                foreach(XmlDataModel.UI.ComponentDefinition definition in uiDefinition.ComponentDefinitions)
                {
                    ComponentDefinition componentDefinition = new ComponentDefinition { Extension = extension, Definition = definition };
                    RegisterComponentDefinition(componentDefinition);
                }
            }
        }

        /// <summary>
        /// Remove an extension and all associated definition
        /// </summary>
        /// <param name="extension">Extenion to unregister</param>
        public static void UnregisterFromExtension(Extension extension)
        {
            // The ToList snapshot is needed because unregistering removes entries from _layouts,
            // and changing a Dictionary while enumerating it throws. Only the entry currently
            // stored under an identifier is seen. So a layout of this extension that a later
            // registration replaced is not found.
            List<LayoutDefinition> definitionAssociatedToExtension = _layouts.Values
                                                                             .Where(c => c.Extension == extension)
                                                                             .ToList();
            foreach (var definition in definitionAssociatedToExtension)
            {
                UnregisterLayoutDefinition(definition);
            }

            // Same snapshot for components, matched by the Extension reference with ==.
            List<ComponentDefinition> componentDefinitionAssociatedToExtension = _componentsByName.Values
                                                                                                  .Where(c => c.Extension == extension)
                                                                                                  .ToList();
            foreach (var definition in componentDefinitionAssociatedToExtension)
            {
                UnregisterComponentDefinition(definition);
            }
        }

        #endregion

        #region Log Content

        public static void LogContentInformation()
        {
            Log.WriteMessage("<b>List of Components Types:</b>");
            foreach (var definition in _componentsByName.Values)
            {
                Log.WriteMessage("<li>" + definition.Definition.Name + "</li>");
                if(definition.Definition.Class != null)
                    Log.WriteMessage("<div style='padding-left:25px'>Class: " + definition.Definition.Class.Split(',')[0] + "</div>");
                if (definition.Definition.DataModelClass != null)
                    Log.WriteMessage("<div style='padding-left:25px'>DataModelClass: " + definition.Definition.DataModelClass.Split(',')[0] + "</div>");
            }

            Log.WriteMessage("<b>List of Layouts:</b>");
            foreach (var definition in _layouts.Values)
            {
                Log.WriteMessage("<li>" + definition.GetIdentifier() + "</li>");
                foreach (var comp in definition.Layout.Components)
                {
                    Log.WriteMessage("<div style='padding-left:25px'>" + comp.Name + ", " + comp.ComponentType + "</div>");
                }
            }
        }
        #endregion

        #region Layout Factory

        /// <summary>
        /// Add a new layout that can be referenced with its name
        /// </summary>
        /// <param name="definition">Layout definition</param>
        public static void RegisterLayoutDefinition(LayoutDefinition definition)
        {
            string name = definition.GetIdentifier();
            if (string.IsNullOrEmpty(name))
            {
                // A layout without an identifier is dropped silently and can never be looked up.
                return;
            }

            // Last registration wins. For example, an extension layout sharing a default layout's
            // identifier replaces it. Unregistering that extension then removes the identifier
            // altogether, and the default is not restored.
            if(_layouts.ContainsKey(name))
            {
                _layouts[name] = definition;
                return;
            }

            _layouts.Add(name, definition);
        }

        /// <summary>
        /// Remove a existing layout
        /// </summary>
        /// <param name="definition">Definition to remove</param>
        public static void UnregisterLayoutDefinition(LayoutDefinition definition)
        {
            // Removal goes by identifier only, so the entry currently under that identifier is
            // removed even if it is a different instance from the one passed.
            string name = definition.GetIdentifier();
            if (_layouts.ContainsKey(name))
            {
                _layouts.Remove(name);
            }
        }

        /// <summary>
        /// To get a layout definition with its name
        /// </summary>
        /// <param name="name">Identifier</param>
        /// <returns>The associated layout definition, null otherwise</returns>
        public static LayoutDefinition GetLayoutDefinitionByName(string name)
        {
            LayoutDefinition definition = null;
            // TryGetValue leaves definition null when the name is absent; a null name makes
            // Dictionary throw ArgumentNullException.
            _layouts.TryGetValue(name, out definition);
            return definition;
        }

        #endregion

        #region Component Factory

        /// <summary>
        /// Add a new component definition
        /// </summary>
        /// <param name="definition"></param>
        public static void RegisterComponentDefinition(ComponentDefinition definition)
        {
            string name = definition.Definition.Name;
            // A nameless component definition is accepted without error but not stored, so it
            // cannot be found by name.
            if(!string.IsNullOrEmpty(name))
            {
                if (_componentsByName.ContainsKey(name))
                {
                    // Unlike layouts, duplicates are rejected, whether they collide with a default
                    // or with another extension's component.
                    throw new Exception(string.Format("Name '{0}' already used", name));
                }

                _componentsByName.Add(name, definition);
            }
        }

        /// <summary>
        /// Remove a component definition
        /// </summary>
        /// <param name="definition">Definition to remove</param>
        public static void UnregisterComponentDefinition(ComponentDefinition definition)
        {
            string name = definition.Definition.Name;
            // Matching is by name alone; a null name makes ContainsKey throw
            // ArgumentNullException.
            if (_componentsByName.ContainsKey(name))
            {
                _componentsByName.Remove(name);
            }
        }

        /// <summary>
        /// Retreive a component definition for its name
        /// </summary>
        /// <param name="name">Identifier</param>
        /// <returns>The associated component definition, null otherwise</returns>
        public static ComponentDefinition GetComponentDefinitionByName(string name)
        {
            ComponentDefinition definition = null;
            _componentsByName.TryGetValue(name, out definition);
            return definition;
        }

        /// <summary>
        /// Get the component definition associated to the specified type
        /// eg: GetComponentDefinitionOf(typeof(TextBoxController))
        /// Get the definition specified by the UIComponentAttribute of the class
        /// </summary>
        /// <param name="type">Type to search</param>
        /// <returns>Associated type, null if not found</returns>
        public static ComponentDefinition GetComponentDefinitionOf(Type type)
        {
            // Cached per type, so repeated calls return the same instance and a generated GUID
            // name stays the same across calls.
            if (_definitionsByReflection.ContainsKey(type))
            {
                return _definitionsByReflection[type];
            }

            UIComponentAttribute attribute = type.GetSingleAttribute<UIComponentAttribute>();
            if (attribute == null)
            {
                // Nothing is cached for a type without the attribute, so each later call repeats
                // the attribute lookup.
                return null;
            }

            string name = attribute.Name;
            if (string.IsNullOrEmpty(name))
            {
                // A generated name keeps the definition named. It is not added to
                // _componentsByName, so GetComponentDefinitionByName cannot find it.
                name = Guid.NewGuid().ToString();
            }

            // With no extension, CreateComponentRenderer in UIRenderer can only resolve the
            // controller through Type.GetType on Class, hence the assembly-qualified name below.
            ComponentDefinition definition = new ComponentDefinition { Extension = null };
            XmlDataModel.UI.ComponentDefinition definitionInternal = new XmlDataModel.UI.ComponentDefinition
            {
                Name = name,
                HTMLFile = attribute.HTML,
                CSSFile = attribute.CSS,
                JSFile = attribute.JS,
                Class = type.AssemblyQualifiedName
            };

            definition.Definition = definitionInternal;

            // The walk goes up the base types, and each file still empty takes the value of the
            // nearest base attribute that supplies one. For example, a type declared with only a
            // name, under a base declared with autocomplete and name "Base", gets HTMLFile
            // "mod/Base.html", while Name stays the derived one. Once a file is set, bases further
            // up do not change it.
            Type current = type;
            while ((current = current.BaseType) != null)
            {
                attribute = current.GetSingleAttribute<UIComponentAttribute>();
                if (attribute != null)
                {
                    if (string.IsNullOrEmpty(definitionInternal.HTMLFile))
                    {
                        definitionInternal.HTMLFile = attribute.HTML;
                    }

                    if (string.IsNullOrEmpty(definitionInternal.CSSFile))
                    {
                        definitionInternal.CSSFile = attribute.CSS;
                    }

                    if (string.IsNullOrEmpty(definitionInternal.JSFile))
                    {
                        definitionInternal.JSFile = attribute.JS;
                    }
                }
            }

            // The cache check at the top means Add does not meet an existing key on this path.
            _definitionsByReflection.Add(type, definition);

            return definition;
        }
        /// <summary>
        /// Get the component definition associated to the specified type
        /// eg: GetComponentDefinitionOf&lt;TextBoxController&gt;()
        /// Get the definition specified by the UIComponentAttribute of the class
        /// </summary>
        /// <typeparam name="T">Type to search</typeparam>
        /// <returns>Associated type, null if not found</returns>
        public static ComponentDefinition GetComponentDefinitionOf<T>() where T : IComponentRenderer
        {
            // The constraint restricts T to IComponentRenderer types. The call then delegates to
            // the Type overload, sharing its cache.
            return GetComponentDefinitionOf(typeof(T));
        }
        #endregion
    }
}
