// Stand-in of the host framework (see README): plain working replacement, written from its callers.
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
    /// add-in's class, its version the add-in's), written by the add-in's Save and read by its Load for the design point's
    /// scopes.</summary>
    public partial class SaveCommand
    {
        internal static readonly PersistenceScope[] AddinScopes = { PersistenceScope.DesignPoint, PersistenceScope.GlobalDesignPoint };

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

        /// <summary>The containers and data objects a project file lists, one a line; null for a file the stand-in did not save.</summary>
        internal static List<string> Listing(string projectFile)
        {
            XmlStorageObject root;
            try
            {
                root = XmlStorageReader.CreateFromXmlFile(projectFile).RootStorageObject;
            }
            catch (XmlException)
            {
                return null;
            }
            List<string> lines = new List<string>();
            foreach (XmlStorageObject container in root.Objects.Cast<XmlStorageObject>().Where(o => o.Name == "Container"))
            {
                lines.Add(container.SubName + " " + container.ReadString("type"));
                lines.AddRange(container.ReadStringCollection("Data").Select(data => "  " + data));
            }
            return lines;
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
        }
    }

    public partial class OpenCommand
    {
        /// <summary>The project file's add-in objects; null for a file the stand-in did not save (it opens as an empty project).</summary>
        private static XmlStorageObject ReadAddins(string path)
        {
            try
            {
                return XmlStorageReader.CreateFromXmlFile(path).RootStorageObject.ReadSubObject("Addins") as XmlStorageObject;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        private static void Publish(IFullContext context, string name)
        {
            StandardEvent published = new StandardEvent { Topic = "Project", Name = name };
            published.SetData("CommandContext", context);
            Melmedex.Core.Events.EventManager.FrameworkInstance.PublishAndWait(published);
        }

        /// <summary>Each add-in loads what it saved in the project file (an add-in that saved nothing is not called).</summary>
        private static void LoadAddins(IFullContext context, XmlStorageObject addins)
        {
            var persistence = new PersistenceContext(context.Project) { CommandContext = context };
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
