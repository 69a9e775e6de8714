/*
 * Loads the application-wide and per-user EngineeringData XML configuration into one lazily
 * created shared object, and exposes the application file's AppSettings values as properties. The
 * first read of Instance builds the object and runs Load. Load parses the file next to the
 * executing assembly and pulls typed values from its AppSettings element through the
 * ReadSettingValue overloads. It then separately loads a file of the same name from the user data
 * directory. Save writes only the user document back, and the SaveSettingValue overloads edit a
 * given settings node in place. A third copy of the application file is loaded on demand and
 * cached for language queries.
 */
using System;
using System.Reflection;
using System.Xml;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using System.Globalization;

namespace Melmedex.EngineeringData.Core
{
	public class Preference
	{
		protected const string DefaultSolver = "";
		/// <summary>
		/// Shared instance; it stays null until a read of Instance completes Load.
		/// </summary>
		protected static Preference _instance = null;

		/// <summary>
		/// Root of the application file: an empty EngineeringData element when the file is absent,
		/// or a detached NoEngineeringData element when the file's root has another name.
		/// </summary>
		protected XmlNode _ConfigureRoot = null;
		protected XmlDocument _doc = null;
		protected String _prefFile = null;
		protected string _userPrefFile = null;
		protected XmlNode _userConfigureRoot = null;
		protected XmlNode _preferredLanguageConfigureRoot = null;
		/// <summary>
		/// Load sets this to null when the user file's root is not EngineeringData, which makes
		/// Save do nothing.
		/// </summary>
		protected XmlDocument _userDoc = null;
		protected bool _allowLibraryEdit = true;
		protected string _solver = "";
		protected bool _enableFilter = true;
		protected bool _groupPropertyInToolbox = false;
		/// <summary>
		/// Starts true, but Load sets it to false when AppSettings exists and has no parseable
		/// UseDefinitionMethodInName entry.
		/// </summary>
		protected bool _useDefinitionMethodInName = true;
		protected bool _useSystemUnit;
		protected bool _persistUnitChange = true;
		protected bool _showMaterialsInAlphabetOrder = true;
		protected bool _revealIndividualTableData = false;

		private Preference()
		{
			// Both paths use the same file name; the application copy sits beside the executing
			// assembly and the user copy in the user data directory.
			_prefFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) 
                + Path.DirectorySeparatorChar + "EngineeringData.config";
			_userPrefFile = ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath + Path.DirectorySeparatorChar + "EngineeringData.config";
			_preferredLanguageConfigureRoot = null;
		}

		public static Preference Instance
		{
			get
			{
				if(_instance == null)
				{
					// The new object is published only after Load returns, so if Load throws,
					// _instance stays null and the next access builds and loads again.
					Preference instance = new Preference();
					instance.Load();
					_instance = instance;
				}

				return (_instance);
			}
		}

		public bool AllowLibraryEdit
		{
			get { return (_allowLibraryEdit); }
			set { _allowLibraryEdit = value; }
		}

		public string Solver
		{
			get { return (_solver); }
			set { _solver = value; }
		}

		public bool GroupPropertyInToolbox
		{
			get { return (_groupPropertyInToolbox); }
			set { _groupPropertyInToolbox = value; }
		}

		public bool UseDefinitionMethodInName
		{
			get { return (_useDefinitionMethodInName); }
			set { _useDefinitionMethodInName = value; }
		}

		public XmlNode ConfigureRoot
		{
			get { return _ConfigureRoot; }
		}

		public XmlNode UserConfigureRoot
		{
			get { return _userConfigureRoot; }
		}

		public string PreferenceFile
		{
			get { return (_prefFile); }
			internal set
			{
				// Keeps the old path when the checked path names no existing file. Load reads
				// whatever path is current when it runs, so a later change has no effect until
				// Load runs again.
				string file = Util.CheckAbsoluteFilePath(value);

                if (File.Exists(file))
				{
					_prefFile = file;
				}
			}
		}

		[Obsolete("Use Melmedex.UI.OptionsHelper.UseProjectUnit")]
		public bool UseSystemUnit
		{
			get { return (_useSystemUnit); }
			set { _useSystemUnit = value; }
		}

		public bool PersistUnitChange
		{
			get { return _persistUnitChange; }
			set { _persistUnitChange = value; }
		}

		public bool ShowMaterialsInAlphabetOrder
		{
			get { return _showMaterialsInAlphabetOrder; }
			set { _showMaterialsInAlphabetOrder = value; }
		}

		/// <summary>
		/// Whether the properties view shows each table of a property data on its own row.
		/// </summary>
		public bool RevealIndividualTableData
		{
			get { return _revealIndividualTableData; }
		}

		public bool EnableFilterForAnalysisSystem
		{
			get { return (_enableFilter); }
			set { _enableFilter = value; }
		}

		internal void Load()
		{
			_doc = new XmlDocument();
			// A null resolver stops the parser from fetching external DTDs or entities referenced
			// by the file.
			_doc.XmlResolver = null;
			string prefFile = PreferenceFile;

            if (!File.Exists(prefFile))
			{
				// With no application file, the root is an empty EngineeringData element and every
				// setting keeps its field initializer.
				_doc.LoadXml("<EngineeringData/>");
				_ConfigureRoot = _doc.DocumentElement;
			}
			else
			{
				// Parse errors here are not caught, so Instance is left without an object.
				_doc.Load(prefFile);
				_ConfigureRoot = _doc.DocumentElement;

				if(_ConfigureRoot == null || _ConfigureRoot.Name != "EngineeringData")
				{
					// The placeholder element is created but never attached, and _doc is dropped,
					// so callers see a root with no children.
					_ConfigureRoot = _doc.CreateNode(XmlNodeType.Element, "NoEngineeringData", null);
					_doc = null;
				}
				else
				{
					XmlNode settingSection = _ConfigureRoot.SelectSingleNode("AppSettings");

					// Without an AppSettings element all fields keep their initializers; with it,
					// a missing or unparseable key yields the default passed here, which for
					// UseDefinitionMethodInName is false although that field starts true.
					if (settingSection != null)
					{
						// Passing the current field value makes its initial true the fallback.
						_allowLibraryEdit = this.ReadSettingValue(settingSection, "AllowEditLibrary", this._allowLibraryEdit);
						_solver = ReadSettingValue(settingSection, "Solver", DefaultSolver);
						_enableFilter = this.ReadSettingValue(settingSection, "Filter", true);
						_groupPropertyInToolbox = this.ReadSettingValue(settingSection, "GroupPropertyInToolbox", false);
						_useDefinitionMethodInName = this.ReadSettingValue(settingSection, "UseDefinitionMethodInName", false);
						_useSystemUnit = this.ReadSettingValue(settingSection, "UseSystemUnit", false);
						_persistUnitChange = this.ReadSettingValue(settingSection, "PersistUnitChange", true);
						_showMaterialsInAlphabetOrder = this.ReadSettingValue(settingSection, "ShowMaterialsInAlphabetOrder", true);
						_revealIndividualTableData = this.ReadSettingValue(settingSection, "RevealIndividualTableData", false);
					}
				}
			}

			_userDoc = new XmlDocument();
			_userDoc.XmlResolver = null;
			prefFile = _userPrefFile;

            if (!File.Exists(prefFile))
			{
				_userDoc.LoadXml("<EngineeringData/>");
				_userConfigureRoot = _userDoc.DocumentElement;
			}
			else
			{
				try
				{
					_userDoc.Load(prefFile);
					_userConfigureRoot = _userDoc.DocumentElement;

					if(_userConfigureRoot == null || _userConfigureRoot.Name != "EngineeringData")
					{
						_userConfigureRoot = _userDoc.CreateNode(XmlNodeType.Element, "NoEngineeringData", null);
						_userDoc = null;
					}
				}
				catch (XmlException)
				{
					_userDoc.LoadXml("<EngineeringData/>");
					_userConfigureRoot = _userDoc.DocumentElement;
				}
			}
		}

		/// <summary>
		/// bool.TryParse accepts "true" or "false" in any letter case, with surrounding white
		/// space. Any other text, such as "yes" or "1", returns defaultValue, as does a missing
		/// element. The key is used as an XPath relative to settingSection.
		/// </summary>
		protected bool ReadSettingValue(XmlNode settingSection, string key, bool defaultValue)
		{
			XmlNode settingNode = settingSection.SelectSingleNode(key);
			if (settingNode != null)
			{
				bool parsedValue;
				if (bool.TryParse(settingNode.InnerText, out parsedValue))
				{
					return parsedValue;
				}

				return defaultValue;
			}

			return defaultValue;
		}

		/// <summary>
		/// Returns the element text as it stands, so an empty element gives an empty string rather
		/// than defaultValue.
		/// </summary>
		protected string ReadSettingValue(XmlNode settingSection, string key, string defaultValue)
		{
			XmlNode settingNode = settingSection.SelectSingleNode(key);
			if (settingNode != null)
			{
				return settingNode.InnerText;
			}

			return defaultValue;
		}

		protected int ReadSettingValue(XmlNode settingSection, string key, int defaultValue)
		{
			XmlNode settingNode = settingSection.SelectSingleNode(key);
			if (settingNode != null)
			{
				int parsedValue;
				// Invariant culture with these styles admits thousands separators, a trailing
				// sign, exponents and a zero fraction: "1,200" gives 1200 and "3-" gives -3, while
				// "1.5" fails and returns defaultValue.
				if (int.TryParse(settingNode.InnerText, NumberStyles.Float | NumberStyles.AllowTrailingSign | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsedValue))
				{
					return parsedValue;
				}

				return defaultValue;
			}

			return defaultValue;
		}

		/// <summary>
		/// Only the user document is written; changes to the application document are never saved
		/// here. Any exception is written to the console and swallowed.
		/// </summary>
		public void Save()
		{
			if (_userDoc != null)
			{
				try
				{
					_userDoc.Save(_userPrefFile);
				}
				catch (Exception e)
				{
					Console.Write(e.ToString());
				}
			}
		}

		/// <summary>
		/// An existing element is overwritten even with the default value; a missing one is added
		/// only when the value differs, so defaults stay absent from the file. The new element is
		/// created by _doc, so settingSection must belong to _doc for AppendChild to accept it.
		/// bool.ToString gives "True" or "False", which ReadSettingValue reads back.
		/// </summary>
		protected void SaveSettingValue(XmlNode settingSection, string key, bool value, bool defaultValue)
		{
			XmlNode settingNode = settingSection.SelectSingleNode(key);
			if (settingNode != null)
			{
				settingNode.InnerText = value.ToString();
			}
			else if (value != defaultValue)
			{
				XmlNode node = _doc.CreateNode(XmlNodeType.Element, key, null);
				node.InnerText = value.ToString();
				settingSection.AppendChild(node);
			}
		}

		protected void SaveSettingValue(XmlNode settingSection, string key, string value, string defaultValue)
		{
			XmlNode settingNode = settingSection.SelectSingleNode(key);
			if (settingNode != null)
			{
				settingNode.InnerText = value;
			}
			else if (value != defaultValue)
			{
				XmlNode node = _doc.CreateNode(XmlNodeType.Element, key, null);
				node.InnerText = value;
				settingSection.AppendChild(node);
			}
		}

		protected void SaveSettingValue(XmlNode settingSection, string key, int value, int defaultValue)
		{
			XmlNode settingNode = settingSection.SelectSingleNode(key);
			if (settingNode != null)
			{
				// Invariant formatting matches the invariant parse in the int overload of
				// ReadSettingValue.
				settingNode.InnerText = value.ToString(CultureInfo.InvariantCulture);
			}
			else if (value != defaultValue)
			{
				XmlNode node = _doc.CreateNode(XmlNodeType.Element, key, null);
				node.InnerText = value.ToString(CultureInfo.InvariantCulture);
				settingSection.AppendChild(node);
			}
		}

		/// <summary>
		/// Reads the application file straight from the assembly directory, ignoring PreferenceFile
		/// and the document Load holds, and caches its root after the first successful load. A
		/// missing file returns null without caching, so later calls check again; parse errors
		/// propagate to the caller.
		/// </summary>
		public XmlNode GetPreferredLanguageQueryConfigureRoot(IQueryContext context)
		{
			if (_preferredLanguageConfigureRoot != null)
			{
				return _preferredLanguageConfigureRoot;
			}

			string applicationDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string pathName = applicationDirectory + Path.DirectorySeparatorChar + "EngineeringData.config";
            if (!File.Exists(pathName))
			{
				return null;
			}

			XmlDocument configureDoc = new XmlDocument();
			configureDoc.XmlResolver = null;
			configureDoc.Load(pathName);
			_preferredLanguageConfigureRoot = configureDoc.DocumentElement;
			return _preferredLanguageConfigureRoot;
		}
	}
}
