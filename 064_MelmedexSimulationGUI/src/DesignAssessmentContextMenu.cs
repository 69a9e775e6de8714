/*
 * Builds the design assessment context menus from an XML attribute template and applies the user's
 * choice to the setup container. The constructor of DesignAssessmentContextMenuData parses the
 * template into MenuEntry structs, which the menu operations share through
 * Addin.DesignAssessmentContextMenuData. DesignAssessmentContextMenu resolves a predefined file
 * from its entry, and DesignAssessmentContextMenu2 uses a path from the recent-file list or a
 * browse. Both mark their entry as checked, pass the file to SetDesignAssessmentFileInvoker
 * through SetupDesignAssessmentHelper, then write SolverTarget and UserAttributeFile on the setup
 * settings object.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Standard;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.Core.Commands.Standard;
using System.Text;
using Melmedex.Core.FileManagement;

namespace Melmedex.Simulation.GUI
{
    /// <summary>
    /// Holds the parsed menu entries and the base menu name; every entry is read once, in the
    /// constructor.
    /// </summary>
    public class DesignAssessmentContextMenuData
    {
        /// <summary>
        /// A value type, so reading an entry from menuItems yields a copy and changes to that copy
        /// do not reach the list.
        /// </summary>
        public struct MenuEntry
        {
            public string Name;
            public string Image;
            public string File;
            public float Priority;
            public bool bHasRFL;
            public string RFLType;
            public string RFLFilter;
            public bool bRFLBrowse;
            public bool bDefaultItem;
            /// <summary>
            /// Platform names from every ValidOn element, split on commas without trimming, so they
            /// must match "Windows" or "Linux" exactly for lookups to find the entry.
            /// </summary>
            public System.Collections.Generic.List<string> Validity;

            public void SetImage(string imageName)
            {
                this.Image = imageName;
            }

            /// <summary>
            /// A struct created with new has null strings, a null Validity and Priority 0; Init
            /// gives empty strings, an empty list and Priority 1.1 instead.
            /// </summary>
            public void Init()
            {
                this.Name = "";
                this.Image = "";
                this.File = "";
                this.Priority = 1.1f;
                this.bHasRFL = false;
                this.RFLType = "";
                this.RFLFilter = "";
                this.bRFLBrowse = false;
                this.bDefaultItem = false;
                this.Validity = new System.Collections.Generic.List<string>();
            }
        }

        public System.Collections.Generic.List<MenuEntry> menuItems;
        /// <summary>
        /// Any PlatformID other than Win32NT is reported as "Linux".
        /// </summary>
        private static string GetPlatform()
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
                return "Windows";
            return "Linux";
        }

        public string BaseMenuName;

        /// <summary>
        /// Reads the template from the Simulation module root; a missing file or malformed XML
        /// throws out of this constructor.
        /// </summary>
        public DesignAssessmentContextMenuData()
        {
            menuItems = new System.Collections.Generic.List<MenuEntry>();

            // Read the menu data from the attribute template
            string xmlFile = ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/Simulation")
                + Path.DirectorySeparatorChar + "AttributeTemplate.xml";

            // DTDs are ignored and there is no resolver, so a DOCTYPE does not stop parsing and no
            // external resource is fetched.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            XPathDocument xp_doc;
            using (XmlReader reader = XmlReader.Create(xmlFile, settings))
                xp_doc = new XPathDocument(reader);
            XPathNavigator xp_nav = xp_doc.CreateNavigator();

            // iterate over all the main menu items available
            XPathNodeIterator xp_it = xp_nav.Select("/AttributeTemplates/AttributeList/MenuLocation");

            // Positions the iterator on the first match so Current is valid when exactly one
            // MenuLocation exists.
            xp_it.MoveNext();

            // Exactly one MenuLocation supplies the name; zero or several fall back to "Assessment
            // Type".
            this.BaseMenuName = (xp_it.Count == 1) ? xp_it.Current.Value : "Assessment Type";

            xp_it = xp_nav.Select("/AttributeTemplates/AttributeList/Attribute");

            while (xp_it.MoveNext())
            {
                MenuEntry item = new MenuEntry();

                // Init is required because the ValidOn case calls AddRange on Validity, which is
                // null in a fresh struct.
                item.Init();

                // Get the next menu item
                XPathNavigator xp_menu = xp_it.Current.Clone();

                // Go to the first child of the currenlty selected Node
                xp_menu.MoveToFirstChild();

                // Process each of the items in the menu specification
                do
                {
                    // If an Attribute has no child elements, MoveToFirstChild fails and this loop
                    // reads the Attribute node itself, which matches no case, so the entry keeps
                    // its Init values.
                    string nodeName = xp_menu.Name;

                    switch (nodeName)
                    {
                        case "Default":
                            // Convert.ToBoolean accepts only "True" or "False" in any letter case;
                            // other text throws FormatException.
                            item.bDefaultItem = System.Convert.ToBoolean(xp_menu.Value);
                            break;
                        case "Name":
                            item.Name = xp_menu.Value;
                            break;
                        case "Image":
                            item.Image = xp_menu.Value;
                            break;
                        case "File":
                            item.File = xp_menu.Value;
                            break;
                        case "Priority":
                            // Parsed with the invariant culture, so "2.5" means two and a half on
                            // every locale; the double is then narrowed to float.
                            item.Priority = (float)(System.Convert.ToDouble(xp_menu.Value, System.Globalization.CultureInfo.InvariantCulture));
                            break;
                        case "ValidOn":
                            // "Windows,Linux" yields two entries; repeated ValidOn elements append
                            // rather than replace.
                            item.Validity.AddRange(xp_menu.Value.Split(','));
                            break;
                        case "HasRecentFileList":
                            item.bHasRFL = System.Convert.ToBoolean(xp_menu.Value);
                            // When true, the cursor steps to the next sibling and into its
                            // children, so RFLType, RFLFilter and RFLHasBrowse are read from
                            // inside that element; the loop then stays at that level and does not
                            // return to the Attribute's remaining children.
                            if (item.bHasRFL)
                            {
                                xp_menu.MoveToNext();
                                xp_menu.MoveToFirstChild();
                            }
                            break;
                        case "RFLType":
                            item.RFLType = xp_menu.Value;
                            break;
                        case "RFLFilter":
                            item.RFLFilter = xp_menu.Value;
                            break;
                        case "RFLHasBrowse":
                            item.bRFLBrowse = System.Convert.ToBoolean(xp_menu.Value);
                            break;
                        default:
                            break;
                    }
                }
                while (xp_menu.MoveToNext());

                // no image requested, then put a checkmark for the default item
                if (item.bDefaultItem && item.Image == "")
                    item.Image = "check";

                menuItems.Add(item);
            }
        }

        /// <summary>
        /// Returns the first entry with this name whose Validity lists the current platform;
        /// otherwise a default struct with null strings and a null Validity.
        /// </summary>
        public MenuEntry GetEntryByName(string name)
        {
            foreach (MenuEntry entry in menuItems)
            {
                if ((entry.Name == name) && (entry.Validity.Contains(GetPlatform())))
                    return entry;
            }
            return new MenuEntry();
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for idx outside 0..Count-1.
        /// </summary>
        public MenuEntry GetEntryByIndex(int idx)
        {
            return menuItems[idx];
        }

        /// <summary>
        /// Because the list indexer returns copies, the entries are copied to an array, edited, and
        /// the list is rebuilt from it. For entries A and B with active "B", A gets "uncheck" and B
        /// gets "check", overriding any Image read from XML; duplicate names are all checked.
        /// </summary>
        public void UpdateCheckedItem(string active)
        {
            MenuEntry[] entries = new MenuEntry[menuItems.Count];
            for (int i = 0; i < menuItems.Count; i++)
            {
                entries[i] = this.GetEntryByIndex(i);
                entries[i].Image = (entries[i].Name == active) ? "check" : "uncheck";
            }
            menuItems.Clear();
            menuItems.AddRange(entries);
        }

        /// <summary>
        /// Counts entries whose Validity contains the platform by exact, case-sensitive match.
        /// </summary>
        public int ValidForPlatformCount(string platform)
        {
            int i = 0;
            foreach (MenuEntry entry in menuItems)
            {
                if (entry.Validity.Contains(platform))
                    i++;
            }
            return i;
        }

    }

    public class SetupDesignAssessmentHelper
    {

        /// <summary>
        /// Visible only for a setup container whose system object is MELMEDEX / Customizable /
        /// DesignAssessment. Any exception is traced and treated as not visible.
        /// </summary>
        public bool ShouldBeVisible(GuiInformationContext guiInformation)
        {
            bool visible = false;
            try
            {
                DataContainerReference container = Addin.GetSetupDataContainer(guiInformation.View, guiInformation.QueryContext.Project);
                if (container != null)
                {
                    // The cast throws InvalidCastException if the container object has another
                    // type; the catch below then leaves visible false.
                    Melmedex.Core.DataModel.DataObjects.DataObjectContainer dataObjectContainer = (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)guiInformation.QueryContext.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey);
                    Melmedex.Simulation.Core.DataModel.SystemTypeObject dataObject = Core.Addin.GetDataObject<Melmedex.Simulation.Core.DataModel.SystemTypeObject>(dataObjectContainer);
                    if ((dataObject != null) && (dataObject.SolverType == "MELMEDEX") && (dataObject.PhysicsType == "Customizable") && (dataObject.AnalysisType == "DesignAssessment"))
                    {
                        visible = true;
                    }
                }

            }
            catch (System.Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
            return visible;
        }

        // Called when a recently used file is selected
        public void ProcessSelectedFile(GuiOperationContext context, String file)
        {
            // Resolves the setup container from the current view before delegating to the
            // overload.
            DataContainerReference containerReference = Addin.GetSetupDataContainer(context.View, context.Project);
            this.ProcessSelectedFile(context.CommandContext, containerReference, file);
        }

        public void ProcessSelectedFile(IProtectedContext context, DataContainerReference container, string file)
        {
            // Set the new file command, passing in the container ref, and calling the function.
            SetDesignAssessmentFileInvoker.InvokeAndWait(context, container, file);
        }

        /// <summary>
        /// The returned path ends with a slash so a bare file name can be appended directly; an
        /// undefined variable stays in the text as %NAME%.
        /// </summary>
        public String GetDefaultAttribFileDirectory()
        {
            StringBuilder path = new StringBuilder();
            path.Append(Environment.ExpandEnvironmentVariables("%"
                            + ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName + "%/aisol/DesignSpace/DSPages/xml/"));
            return path.ToString();
        }

        /// <summary>
        /// Only checks that the directory exists under the root variable.
        /// </summary>
        public Boolean IsASASInstalled()
        {
            Boolean installed = false;
            string path = Environment.ExpandEnvironmentVariables("%"
                + ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName + "%/asas");
            if (Directory.Exists(path))
                installed = true;
            return installed;
        }
    }

    ///////////////////////////////////////////////////////////////////////////////
    // Context menu entries
    // Uses a static data access class
    // Contains two classes:
    // 1. DesignAssessmentContextMenu   Defines the menu for selecting predefined settings files
    // 2. DesignAssessmentContextMenu2  Defines the menu for selecting file based settings.
    ///////////////////////////////////////////////////////////////////////////////

    [Visibility(AttributeOptions.Internal | AttributeOptions.ProjectSchematic | AttributeOptions.DataSourceContainer)]
    public class DesignAssessmentContextMenu : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Name of the menu entry this operation stands for; used both to look up the entry and to
        /// choose which item gets the check image.
        /// </summary>
        public String caller;

        public DesignAssessmentContextMenu(String callingItem)
        {
            this.caller = callingItem;
        }

        #region IGuiOperation Members
        /// <summary>
        /// The check marks are updated before the file is applied, so they change even if the later
        /// commands fail.
        /// </summary>
        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            String path = string.Empty;
            SetupDesignAssessmentHelper helper = new SetupDesignAssessmentHelper();
            DesignAssessmentContextMenuData data = Addin.DesignAssessmentContextMenuData;

            data.UpdateCheckedItem(caller);
            // Path.GetDirectoryName returns "" for a bare name, so "a.xml" becomes the default
            // directory plus "a.xml"; a name with a directory is used as given.
            if (Path.GetDirectoryName(data.GetEntryByName(caller).File) == string.Empty)
            {
                path = helper.GetDefaultAttribFileDirectory();
                path += data.GetEntryByName(caller).File;
            }
            else
            {
                path = data.GetEntryByName(caller).File;
            }

            helper.ProcessSelectedFile(context, path);

            // Update the name of the solver file in the setup settings container
            DataContainerReference containerReference =
                            Addin.GetSetupDataContainer(context.View, context.Project);

            // Use a read lock to get the reference to the data that we would like to modify
            DataReference reference;
            // The read lock is held only while the settings reference is looked up and is released
            // before the property commands run.
            using (((IReadLockContainer)context.CommandContext).
                        ContainerReadLock(containerReference))
                reference = ListOperations.TryFirst<DataReference>
                            (context.Project.
                            GetDataReferencesByType(containerReference, "DesignAssessmentSetupSettingsType"));

            // Update the data model
            SetEntityPropertyCommand.InvokeAndWait(context.CommandContext, reference,
                            "SolverTarget",
                            data.GetEntryByName(caller).Name);
            // Cleared because a predefined file is in use; DesignAssessmentContextMenu2 is what
            // stores a user file name here.
            SetEntityPropertyCommand.InvokeAndWait(context.CommandContext, reference,
                            "UserAttributeFile",
                            "");
        }

        /// <summary> Callback that gets called when the GUI item is to be drawn
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
        }
        #endregion

    }

    /// <summary>
    /// Declares the recent-file category, the *.xml filter and a Browse entry for this operation.
    /// </summary>
    [Visibility(AttributeOptions.Internal | AttributeOptions.ProjectSchematic | AttributeOptions.DataSourceContainer)]
    [RecentlyUsedFiles("Design Assessment Files", FileFilter = @"DesignAssessmentFile(*.xml)|*.xml", HasBrowse = true)]
    public class DesignAssessmentContextMenu2 : RecentlyUsedFilesOperation
    {
        public String caller;

        public DesignAssessmentContextMenu2(String callingItem)
        {
            this.caller = callingItem;
        }

        /// <summary>
        /// GetPath supplies the path chosen from the list or through Browse; if no file exists
        /// there, nothing is changed.
        /// </summary>
        public override void Invoke(GuiOperationContext context)
        {
            String selected = this.GetPath();
            if (File.Exists(selected))
            {
                DesignAssessmentContextMenuData data = Addin.DesignAssessmentContextMenuData;
                // Add selected file into the recently used file list
                RecentlyUsedFilesManager.AddFile(selected, data.GetEntryByName(caller).RFLType);
                SetupDesignAssessmentHelper helper = new SetupDesignAssessmentHelper();
                data.UpdateCheckedItem(caller);
                helper.ProcessSelectedFile(context, selected);

                // Update the name of the solver file in the setup settings container
                DataContainerReference containerReference =
                    Addin.GetSetupDataContainer(context.View, context.Project);

                // Use a read lock to get the reference to the data that we would like to modify
                DataReference reference;
                using (((IReadLockContainer)context.CommandContext).
                    ContainerReadLock(containerReference))
                    reference = ListOperations.TryFirst<DataReference>
                        (context.Project.
                        GetDataReferencesByType(containerReference, "DesignAssessmentSetupSettingsType"));

                // Update the data model
                SetEntityPropertyCommand.InvokeAndWait(context.CommandContext, reference,
                    "SolverTarget",
                    data.GetEntryByName(caller).Name);
                // Only the file name is stored; the full path was passed to ProcessSelectedFile
                // above.
                SetEntityPropertyCommand.InvokeAndWait(context.CommandContext, reference,
                    "UserAttributeFile",
                    Path.GetFileName(selected));
            }
        }
    }
}
