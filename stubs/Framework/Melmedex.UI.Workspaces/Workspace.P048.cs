// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Views;

namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        /// <summary>The workspace's name; the host's window has the one workspace "Project".</summary>
        public string Name { get; set; } = "Project";

        /// <summary>
        /// Adds to the workspace the view registered (RegisterView) under the name, made by its class from the
        /// name; the add-ins' assemblies loaded are searched for it. Nothing is added where no view has the name.
        /// </summary>
        public void CreateCustomerView(string workpage, string viewName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type type in types)
                {
                    RegisterViewAttribute registered = (RegisterViewAttribute)Attribute.GetCustomAttribute(type, typeof(RegisterViewAttribute));
                    if (registered == null || registered.Name != viewName || !typeof(View).IsAssignableFrom(type)) continue;
                    View view = (View)Activator.CreateInstance(type, viewName);
                    view.Workspace = this;
                    views[viewName] = view;
                    return;
                }
            }
        }

        public static void CreateWorkpage(Workspace workspace, string name, List<string> viewNames)
        {
            CreateWorkpage(name, viewNames.ToArray());
        }

        public static void ActivateWorkpage(Workspace workspace, string name, object source, string sourceType)
        {
            ActivateWorkpage(name, source, sourceType);
        }
    }

    /// <summary>A tab of a workpage is about to close.</summary>
    public partial class TabContextAboutToCloseEvent : Melmedex.Core.Events.StandardEvent
    {
        public TabContextAboutToCloseEvent(TabContext tab)
        {
            Name = "TabContextClolsed";
            Tab = tab;
        }

        public TabContext Tab { get; private set; }
    }
}
