using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Collections.Generic;


namespace Melmedex.Simulation.Core

{

    /// <summary>
    /// A group of string settings in which the first value for a key wins.
    /// </summary>
    internal class SettingsGroup

    {

        Dictionary<string, string> _settings;



        public SettingsGroup()

        {

            _settings = new Dictionary<string, string>();

        }



        public void AddSetting(string key, string value)

        {

            //ignore if the key is already present

            if (!_settings.ContainsKey(key))

            {

                _settings.Add(key, value);

            }

        }



        /// <summary>
        /// Returns null for a key that is not present.
        /// </summary>
        public string GetSetting(string key)

        {

            string value = null;

            //ignore if key doesn't exist

            _settings.TryGetValue(key, out value);

            return value;

        }



    }



    /// <summary>
    /// Settings read once from "&lt;assembly file&gt;.config" and kept in static groups keyed by
    /// element name.
    /// </summary>
    internal static class DllConfiguration

    {



        //delare a static dictionary to hold the configuration groups

        static Dictionary<string, SettingsGroup> _config = new Dictionary<string, SettingsGroup>();



        internal static void Load()

        {

            try

            {

                //get the assemlby this code is executing in

                Assembly a = System.Reflection.Assembly.GetExecutingAssembly();

                //get the file name of the assemlby

                string config = a.ManifestModule.FullyQualifiedName;

                //append the config to the filename

                config += ".config";

                //make sure the config file exists

                if (!File.Exists(config))

                {

                    // Having no config file is not an error. Every lookup then returns null.
                    return;

                }


                //create an xml document to load the source file into

                XmlDocument doc = new XmlDocument();

                // A null resolver stops the loader from fetching external resources while parsing.
                doc.XmlResolver = null;

                // The walk starts at the document element, so an XML declaration placed first is
                // skipped.
                doc.Load(config);


                //get the top level nodes of the file

                XmlNode configList = doc.DocumentElement;


                //walk each node at the first level (identifying the group)

                foreach (XmlNode node in configList.ChildNodes)

                {

                    //create the group settings collection

                    SettingsGroup group = new SettingsGroup();

                    //now look at the nodes for that group

                    foreach (XmlNode keyValue in node.ChildNodes)

                    {

                        //comments are of type Comment- we shouldn't be try to process them, they'll

                        //fail when we walk for the attributes

                        if (keyValue.NodeType != XmlNodeType.Comment)

                        {

                            //name and value attributes of the setting

                            XmlNode name = keyValue.Attributes.GetNamedItem("name");

                            // A setting element missing either attribute throws. The whole load is
                            // then abandoned, and groups added before the failure are kept.
                            XmlNode value = keyValue.Attributes.GetNamedItem("value");

                            //add the setting to the group

                            group.AddSetting(name.Value, value.Value);

                        }

                    }

                    //add the group to the groups dictionary

                    _config[node.Name] = group;

                }

            }

            catch (Exception e)

            {

                // Load errors are only written to the console. The caller sees an empty or partial
                // configuration.
                Console.WriteLine("Error parsing dll configuration.");

                Console.WriteLine(e.ToString());

            }

        }



        /// <summary>

        /// Internal method to retrieve a setting from the configuration

        /// </summary>

        /// <param name="groupName">Name of the configuration grouping</param>

        /// <param name="settingName">Name of the setting</param>

        /// <returns>Value of the setting</returns>

        internal static string GetSetting(string groupName, string settingName)

        {

            //declare a settings group to hold the setting collection

            SettingsGroup group = null;

            //retrieve the group

            _config.TryGetValue(groupName, out group);

            //group not present, return NULL

            if (group == null)

            {

                // An unknown group and an unknown key both give null, so callers cannot tell them
                // apart.
                return null;

            }

            //group is present, retrieve the value from the group

            string value = group.GetSetting(settingName);

            return value;

        }

    }

}
