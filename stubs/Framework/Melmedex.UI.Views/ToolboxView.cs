// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>The toolbox: the entries of the active toolbox models, by group.</summary>
    public partial class ToolboxView : View
    {
        public Dictionary<string, bool> ExpandedGroups { get; } = new Dictionary<string, bool>();

        public void SetIsExpanded(string group, bool expanded) { ExpandedGroups[group] = expanded; }

        /// <summary>The entries the toolbox shows: those of the workspace's active toolbox models (the classes marked
        /// [ToolboxModel], one a workspace).</summary>
        public IEnumerable<IToolboxEntry> Entries
        {
            get
            {
                var getModel = typeof(Melmedex.UI.Workspaces.Workspace).GetMethod("GetCustomData", Type.EmptyTypes);
                foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = assembly.GetTypes(); }
                    catch (System.Reflection.ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                    foreach (Type type in types)
                    {
                        if (!type.IsDefined(typeof(ToolboxModelAttribute), false)) continue;
                        IToolboxModel model = getModel.MakeGenericMethod(type).Invoke(Workspace, null) as IToolboxModel;
                        if (model != null && model.IsActive(this) && model.Entries != null)
                            foreach (IToolboxEntry entry in model.Entries) yield return entry;
                    }
                }
            }
        }
    }
}
