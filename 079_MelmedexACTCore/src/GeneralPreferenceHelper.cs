/*
 * Keeps one context's preferences in memory and mirrors them to an XML file named after that
 * context under the user data directory. It holds four kinds of state: a list of extra extension
 * folders, a list of default extension identifiers, a debug flag, and a string-to-string map of
 * generic values. The constructor loads the file once if it exists. When automatic saving is on,
 * every setter then rewrites the whole file. Created with a null context, the helper has no file
 * and works purely in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melmedex.Utilities;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
    public class GeneralPreferenceHelper
    {
        private bool _debugModeStatus;

        /// <summary>
        /// SetAdditionalExtensionFolders replaces this list wholesale and Load appends to it.
        /// GetAdditionalExtensionFolders hands out this list itself, not a copy.
        /// </summary>
        private List<string> _additionalExtensionFolders = new List<string>();

        private List<IDefinitionIdentifier> _defaultExtensions = new List<IDefinitionIdentifier>();

        /// <summary>
        /// Values are stored as strings. SetGenericPreference flattens enumerables to ';'-joined
        /// text, and GetGenericPreferenceAsEnumerable splits them back.
        /// </summary>
        private readonly Dictionary<string, string> _preferences = new Dictionary<string, string>();

        private readonly String _saveFileName;

        /// <summary>
        /// Cleared only for a null context; then _saveFileName stays null and Save is never
        /// reached.
        /// </summary>
        private readonly Boolean _doAutomaticSave = true;

        public GeneralPreferenceHelper(ApplicationContext context)
        {
            if (context == null)
            {
                _doAutomaticSave = false;
                return;
            }

            String path = Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "preferences");

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            // For a context named Editor, the file becomes Editor.xml inside the ACT/preferences
            // folder of the user data directory.
            string filename = context.Name + ".xml";

            _saveFileName = Path.Combine(path, filename);

            _debugModeStatus = false;

            // Load runs only here, while the lists and map are still empty, so stored entries are
            // added rather than merged.
            if (File.Exists(_saveFileName))
                Load();
        }

        public void SetGenericPreference(string key, object value)
        {
            string s = "";
            // The string test must come first, because a string is itself an IEnumerable and would
            // otherwise be joined character by character.
            if (value is string)
                s = value as string;
            else if (value is System.Collections.IEnumerable)
            {
                Boolean first = true;
                var enumeration = value as System.Collections.IEnumerable;
                // Items are joined with ';' and no leading separator. For example, new[] {1, 2, 3}
                // becomes "1;2;3", and an empty enumerable gives an empty string.
                foreach (var item in enumeration)
                {
                    if (!first)
                    {
                        s += ";";
                    }

                    s += item.ToString();

                    first = false;
                }
            }
            else
                s = value.ToString();

            // Save later uses each key as an XML element name, so keys must be valid XML names.
            if (_preferences.ContainsKey(key))
                _preferences[key] = s;
            else
                _preferences.Add(key, s);

            if (_doAutomaticSave)
                Save();
        }

        public string GetGenericPreferenceAsString(string key)
        {
            if (_preferences.ContainsKey(key))
                return _preferences[key];

            return null;
        }

        public int? GetGenericPreferenceAsInt(string key)
        {
            if (_preferences.ContainsKey(key))
                return Int32.Parse(_preferences[key]);

            return null;
        }

        public object GetGenericPreferenceAsEnum(string key, Type type)
        {
            // Enum.Parse throws ArgumentException when the stored text matches no member of type;
            // a missing key gives null.
            if (_preferences.ContainsKey(key))
                return Enum.Parse(type, _preferences[key]);

            return null;
        }

        public IEnumerable<string> GetGenericPreferenceAsEnumerable(string key)
        {
            if (_preferences.ContainsKey(key))
            {
                var splitted = _preferences[key];
                // Reverses the ';' join in SetGenericPreference. An empty stored string yields one
                // empty element rather than none.
                return splitted.Split(';');
            }
            return null;
        }

        /// <summary>
        /// Gets all additional extension folders
        /// </summary>
        public IEnumerable<String> GetAdditionalExtensionFolders()
        {
            return _additionalExtensionFolders;
        }

        /// <summary>
        /// Sets all additional extension folders
        /// </summary>
        public void SetAdditionalExtensionFolders(IEnumerable<String> folder)
        {
            _additionalExtensionFolders = folder.ToList();

            if (_doAutomaticSave)
                Save();
        }

        public IEnumerable<IDefinitionIdentifier> GetDefaultExtensions()
        {
            return _defaultExtensions;
        }

        public Boolean AddDefaultExtension(IDefinitionIdentifier ident)
        {
            // If ContainsEqual finds the identifier already present, the method returns false and
            // nothing is saved.
            if (_defaultExtensions.ContainsEqual(ident, false, false))
                return false;

            _defaultExtensions.Add(ident);

            if (_doAutomaticSave)
                Save();

            return true;
        }

        public Boolean RemoveDefaultExtension(IDefinitionIdentifier ident)
        {
            // The file is rewritten whether or not anything was removed; the result is whatever
            // RemoveEqual reported.
            var ret = _defaultExtensions.RemoveEqual(ident);

            if (_doAutomaticSave)
                Save();

            return ret;
        }

        public void SetDefaultExtensions(IEnumerable<IDefinitionIdentifier> identifiers)
        {
            _defaultExtensions = identifiers.ToList();

            if (_doAutomaticSave)
                Save();
        }

        public Boolean IsDefault(IDefinitionIdentifier identifier)
        {
            // Compares with IsEqual(identifier, true, true), whereas AddDefaultExtension checks
            // duplicates with ContainsEqual(ident, false, false).
            return _defaultExtensions.Any(i => i.IsEqual(identifier, true, true));
        }

        /// <summary>
        /// Gets debug mode enabled.
        /// </summary>
        public Boolean GetDebugStatus()
        {
            return _debugModeStatus;
        }

        /// <summary>
        /// Sets debug mode.
        /// </summary>
        public void SetDebugStatus(Boolean d)
        {
            _debugModeStatus = d;

            if (_doAutomaticSave)
                Save();
        }

        #region Save/Load

        private void Save()
        {
            // FileMode.Create truncates an existing file, so each save writes the complete
            // document from the in-memory state.
            using (Stream stream = File.Open(_saveFileName, FileMode.Create))
            {
                var preferences = new XElement("preferences");
                {
                    var add = new XElement("additionalFolders");
                    foreach (var folder in _additionalExtensionFolders)
                    {
                        var e = new XElement("folder", folder);
                        add.Add(e);
                    }
                    preferences.Add(add);
                }

                {
                    var def = new XElement("loadByDefaultExtensions");
                    foreach (var identifier in _defaultExtensions)
                    {
                        var e = new XElement("extension", identifier.Serialize());
                        def.Add(e);
                    }
                    preferences.Add(def);
                }

                {
                    XElement dbg = new XElement("debugMode", _debugModeStatus);
                    preferences.Add(dbg);
                }

                // The generic element is written only when the map has entries; Load handles its
                // absence by adding nothing.
                if (_preferences.Any())
                {
                    var generic = new XElement("generic");
                    foreach (var pair in _preferences)
                    {
                        // Each key becomes the element name and each value its text. For example,
                        // key Theme with value Dark becomes an element named Theme containing
                        // Dark.
                        var pref = new XElement(pair.Key, pair.Value);
                        generic.Add(pref);
                    }
                    preferences.Add(generic);
                }

                preferences.Save(stream);
            }
        }

        private void Load()
        {
            using (Stream stream = File.Open(_saveFileName, FileMode.Open))
            {
                XElement preferences = XElement.Load(stream);

                {
                    // Only "folder" elements directly under additionalFolders count.
                    var folders = preferences.Elements("additionalFolders").Elements("folder");
                    foreach (var folder in folders)
                        _additionalExtensionFolders.Add(folder.Value);
                }

                {
                    var extensions = preferences.Elements("loadByDefaultExtensions").Elements("extension");
                    foreach (var e in extensions)
                    {
                        var identifierr = e.Value;
                        // Each stored string is turned back into a DefinitionIdentifier, the
                        // counterpart of identifier.Serialize() in Save.
                        var identifier = new DefinitionIdentifier();
                        identifier.Deserialize(identifierr);
                        _defaultExtensions.Add(identifier);
                    }
                }

                {
                    XElement debug = preferences.Elements("debugMode").FirstOrDefault();
                    if (debug != null)
                        _debugModeStatus = Convert.ToBoolean(debug.Value);
                }

                {
                    // Descendants finds generic elements at any depth. Each child element becomes
                    // one map entry, keyed by its local name.
                    var generics = preferences.Descendants("generic");
                    foreach (var generic in generics)
                    {
                        foreach (var el in generic.Elements())
                            _preferences.Add(el.Name.LocalName, el.Value);
                    }
                }
            }
        }

        #endregion
    }
}
