/*
 * Loads named control templates from every .xml file in a directory into a dictionary the caller
 * supplies. Each file is read into a Templates data model, and each of its ControlTemplate entries
 * is turned into a Template by CreateTemplate, which rejects a non-positive version or a missing
 * property. A name already in the dictionary keeps its first definition and later ones are logged
 * and skipped. Any exception stops processing of the current file only: it is logged, templates
 * already added from that file stay added, and the next file is still read.
 */
namespace Melmedex.ACT.Core
{
    using Melmedex.ACT.Core.Messages;
    using Melmedex.ACT.Core.Xml;
    using Melmedex.ACT.Core.XmlDataModel;
    using Log = Melmedex.ACT.Core.Messages.Log;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// A control template read from a templates xml file.
    /// It holds a name, a version and the property it defines.
    /// </summary>
    internal class Template
    {
        internal String Name { get; private set; }
        internal int Version { get; private set; }
        
        internal PropertyBase NewProperty { get; private set; }

        private Template()
        {
        }

        internal static Template CreateTemplate(Melmedex.ACT.Core.XmlDataModel.ControlTemplate dataModel)
        {
            Template template = new Template();

            template.Name = dataModel.Name;
            template.Version = dataModel.Version;
            // Zero and negative versions are rejected, so 1 is the smallest accepted value.
            if (template.Version <=0)
            {
                throw new Exception("Version attribute should be a positive number");
            }

            // The controlTemplate content (just one Property)

            template.NewProperty = dataModel.Property;

            if (template.NewProperty == null)
            {
                throw new Exception("Control template should have a property");
            }
            return template;
        }

        internal static void LoadTemplatesFromDirectory(string dir, Dictionary<string, Template> templates)
        {
            DirectoryInfo di = new DirectoryInfo(dir);
            if (di.Exists)
            {
                // GetFiles returns files in no guaranteed order, so when two files define the same
                // name, which definition wins depends on that order.
                FileInfo[] files = di.GetFiles("*.xml");
                foreach (FileInfo file in files)
                {
                    // Some files seems to be createded by Linux OS. Exclude files with an extension different from .xml
                    if (file.Extension != ".xml") continue;

                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, external DTDs and entities referenced by the file are
                        // not fetched while loading; a malformed file throws here and goes to the
                        // per-file catch.
                        doc.XmlResolver = null;
                        doc.Load(file.FullName);

                        // Read Xml file
                        Melmedex.ACT.Core.XmlDataModel.Templates dataModel = XmlReaders.ReadXml<Melmedex.ACT.Core.XmlDataModel.Templates>(file);
                        foreach (var control in dataModel.ControlTemplates)
                        {
                            var template = Template.CreateTemplate(control);
                            // The check also covers names the caller put in the dictionary
                            // beforehand and duplicates within one file, so the earliest entry
                            // always stays.
                            if (templates.ContainsKey(template.Name))
                            {
                                Log.WriteMessage(Melmedex.Core.Locale.Message.Format("The template {0} is already loaded. The definition in the file {1} is skipped.", template.Name, file.FullName));
                            }
                            else
                            {
                                templates.Add(template.Name, template);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Only the file name and exception message are logged; the stack trace is
                        // dropped.
                        Log.WriteError(String.Format("Error while loading template in file {0} : {1}", file.Name, e.Message));
                    }
                }
            }
        }
    }
}
