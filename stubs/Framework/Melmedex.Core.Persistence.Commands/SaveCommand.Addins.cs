// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Framework;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Core.Persistence.Commands
{
    /// <summary>An add-in's own data in the project file: the object "Addins" holds one object an add-in (its sub-name the
    /// add-in's class, its version the add-in's), written by the add-in's Save and read by its Load for the project's scope
    /// and the design point's; its string "addin-list" names them.</summary>
    public partial class SaveCommand
    {
        internal static readonly PersistenceScope[] AddinScopes = { PersistenceScope.Project, PersistenceScope.DesignPoint, PersistenceScope.GlobalDesignPoint };

        /// <summary>The project's containers and their data objects, one a line.</summary>
        internal static List<string> Listing(Project project)
        {
            List<string> lines = new List<string>();
            foreach (DataContainerReference container in project.GetContainers())
            {
                lines.Add(container + " " + project.GetContainerType(container));
                foreach (DataReference data in project.GetAllDataReferences(container)) lines.Add("  " + data);
            }
            return lines;
        }

        /// <summary>The containers and data objects a project file's contents name, one a line; null for a file the stand-in did not save.</summary>
        internal static List<string> Listing(string projectFile)
        {
            var document = new XmlDocument();
            try
            {
                document.Load(projectFile);
            }
            catch (XmlException)
            {
                return null;
            }
            return ProjectContents.Listing(document.DocumentElement);
        }

        private static void SaveAddins(IFullContext context, XmlStorageObject root)
        {
            var addins = (XmlStorageObject)root.CreateSubObject("Addins", "");
            var persistence = new PersistenceContext(context.Project) { CommandContext = context };
            foreach (PersistableAddinBase addin in Session.Current.Addins.OfType<PersistableAddinBase>())
            {
                var storage = (XmlStorageObject)addins.CreateSubObject("Addin", addin.GetType().FullName);
                storage.Version = addin.Version;
                foreach (PersistenceScope scope in AddinScopes) addin.Save(storage, persistence, scope);
            }
            // The add-ins' names in one string, as the migration handlers read them.
            addins.WriteString("addin-list", "[" + string.Join(", ", addins.Objects.Select(a => "\"" + a.SubName + "\"")) + "]");
        }
    }

    public partial class OpenCommand
    {
        /// <summary>The project file; null for a file the stand-in did not save (it opens as an empty project).</summary>
        private static XmlDocument ReadProject(string path)
        {
            var document = new XmlDocument();
            try
            {
                document.Load(path);
            }
            catch (XmlException)
            {
                return null;
            }
            return document.DocumentElement["Addins"] == null ? null : document;
        }

        /// <summary>
        /// Brings the file of a project saved by older add-ins to the current form (in memory), before the add-ins read it: each
        /// handler of the session's migration manager runs where the file's version of the add-in its name begins with
        /// ("Owner.Addin:Name") is older than the handler's target and than that add-in, where it is loaded. A visiting handler is shown the file's stored objects
        /// (it visits an object's children where it answers true); a container type change renames the type of the
        /// file's containers of the old type.
        /// </summary>
        private static void Migrate(IFullContext context, XmlDocument document)
        {
            // The file's version of each add-in, where that add-in (if loaded) is newer: a file an add-in saved in its own version is current.
            Dictionary<string, Version> older = document.DocumentElement["Addins"].ChildNodes.OfType<XmlElement>().Where(a => a.HasAttribute("version"))
                .GroupBy(a => a.GetAttribute("sub-name")).ToDictionary(g => g.Key, g => new Version(g.First().GetAttribute("version")))
                .Where(a => Session.Current.Addins.OfType<PersistableAddinBase>().All(loaded => loaded.GetType().FullName != a.Key || a.Value < loaded.Version)).ToDictionary(a => a.Key, a => a.Value);
            Version version;
            List<MigrationHandler> handlers = Session.Current.MigrationManager.Handlers.Values.Where(h => h.TargetPersistableModelVersion != null
                && h.Name.Contains(":") && older.TryGetValue(h.Name.Substring(0, h.Name.IndexOf(':')), out version) && version < h.TargetPersistableModelVersion).ToList();
            var visitor = new XmlStorageVisitorContext(new PersistenceContext(context.Project) { CommandContext = context });
            foreach (MigrationHandler handler in handlers)
            {
                if (handler is MigrationHandlerBase)
                    foreach (IStorageObjectWriter stored in new XmlStorageObject(document.DocumentElement).Objects.ToList()) Visit((MigrationHandlerBase)handler, stored, visitor);
                var retyped = handler as MigrationHandlerForContainerTypeChange;
                XmlElement contents = document.DocumentElement["Contents"];
                if (retyped != null && contents != null)
                    foreach (XmlElement container in contents.ChildNodes.OfType<XmlElement>().Where(c => c.GetAttribute("type") == retyped.OldContainerType))
                        container.SetAttribute("type", retyped.NewContainerType);
            }
        }

        private static void Visit(MigrationHandlerBase handler, IStorageObjectWriter stored, XmlStorageVisitorContext visitor)
        {
            if (handler.Visit(stored, visitor))
                foreach (IStorageObjectWriter child in stored.Objects.ToList()) Visit(handler, child, visitor);
            handler.EndVisit(stored, visitor);
        }

        private static void Publish(IFullContext context, string name)
        {
            StandardEvent published = new StandardEvent { Topic = "Project", Name = name, Source = "OpenCommand" };
            published.SetData("CommandContext", context);
            Melmedex.Addins.Infrastructure.Events.FrameworkEvents.Instance.Raise(context, published);
        }

        /// <summary>Each add-in clears what it holds, then loads what it saved in the project file (an add-in that saved nothing is not called to load).</summary>
        private static void LoadAddins(IFullContext context, XmlStorageObject addins)
        {
            var persistence = new PersistenceContext(context.Project) { CommandContext = context };
            // Each add-in first clears what it holds of the project it replaces.
            foreach (PersistableAddinBase addin in Session.Current.Addins.OfType<PersistableAddinBase>())
                foreach (PersistenceScope scope in SaveCommand.AddinScopes) addin.Clear(persistence, scope);
            foreach (PersistableAddinBase addin in Session.Current.Addins.OfType<PersistableAddinBase>())
            {
                var storage = addins.Objects.Cast<XmlStorageObject>().FirstOrDefault(o => o.SubName == addin.GetType().FullName);
                if (storage == null) continue;
                addin.PersistedVersion = storage.Version;
                foreach (PersistenceScope scope in SaveCommand.AddinScopes) addin.Load(storage, persistence, scope);
            }
        }
    }
}
