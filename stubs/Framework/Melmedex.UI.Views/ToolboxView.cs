// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>The toolbox: the entries of the active toolbox models, by group.</summary>
    public partial class ToolboxView : View
    {
        public ToolboxView(string name) : base(name) { }

        public Dictionary<string, bool> ExpandedGroups { get; } = new Dictionary<string, bool>();

        public void SetIsExpanded(string group, bool expanded) { ExpandedGroups[group] = expanded; }

        /// <summary>The workspace's toolbox models: those of the classes of the loaded assemblies marked
        /// [ToolboxModel], one a workspace.</summary>
        private IEnumerable<object> Models()
        {
            var getModel = typeof(Melmedex.UI.Workspaces.Workspace).GetMethod("GetCustomData", Type.EmptyTypes);
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (Type type in types)
                    if (type.IsDefined(typeof(ToolboxModelAttribute), false))
                        yield return getModel.MakeGenericMethod(type).Invoke(Workspace, null);
            }
        }

        /// <summary>The entries the toolbox shows: those of the workspace's active toolbox models.</summary>
        public IEnumerable<IToolboxEntry> Entries
        {
            get { return Models().OfType<IToolboxModel>().Where(m => m.IsActive(this) && m.Entries != null).SelectMany(m => m.Entries); }
        }

        /// <summary>
        /// A double-click on the enabled entry of that text (the toolbox has the focus meanwhile): the active toolbox
        /// model showing it runs it.
        /// False where no active model shows such an entry.
        /// </summary>
        public bool DoubleClickEntry(string text)
        {
            Workspace.Focus(this);
            try
            {
                foreach (IToolboxModel2 model in Models().OfType<IToolboxModel2>())
                {
                    if (!model.IsActive(this)) continue;
                    IToolboxEntry entry = model.Entries.FirstOrDefault(e => e.Text == text && e.Enabled);
                    if (entry == null) continue;
                    model.OnEntryDoubleClicked(entry, this);
                    return true;
                }
                return false;
            }
            finally
            {
                Workspace.Focus(null);
            }
        }
    }
}
