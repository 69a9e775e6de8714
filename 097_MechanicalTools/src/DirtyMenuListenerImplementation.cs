/*
 * Decides which Mechanical menu, toolbar and context-menu entries get a visibility predicate, and
 * supplies a predicate that returns false. For each entry, hasVisibilityPredicate first checks
 * that the environment of the tree's first active branch has a FilterInfo in the shared list. It
 * then parses the entry's XPath into a toolbar string ID and an entry string ID, and tests them
 * against the two lists filled by the GUI state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MechanicalTools
{
	/// <summary>
	/// Result of parsing one XPath. IsValid is set only when the parent segment yields a toolbar
	/// string ID.
	/// </summary>
	class DirtyMechanicalListenerEntry
	{
		public string ToolBarName { get; set; }
		public string GUILocation { get; set; }
		public string ID { get; set; }
		public bool IsValid { get; set; }
	}

	class DirtyMenuListener : Melmedex.Common.Interop.WBGUIDriver.IWBMenuListenerExternal
	{
		readonly Melmedex.Common.Interop.DSObjectsAuto.IDSTreeRootAuto _tree;

		public string toolBarToFilter { get; set; } = null;
		public List<string> toolBarsToFilter => _toolBarsFilters;

		List<string> _toolBarsFilters = new List<string>();

		public List<string> StringIdToFilter => _stringIdToFilter;

		List<string> _stringIdToFilter = new List<string>();

		Melmedex.ACT.Mechanical.MechanicalExtensionAPI _main;

		List<FilterInfo> _filters;

		public DirtyMenuListener(Melmedex.ACT.Mechanical.MechanicalExtensionAPI main, List<FilterInfo> filters)
		{
			_filters = filters;
			_main = main;

			if (_main.DataModel is Melmedex.ACT.Mechanical.MechanicalDataModel mechanicalDataModel)
			{
				if (mechanicalDataModel.InternalObject is Dictionary<string, object> interaledDataModel)
				{
					// Tree root used to find the active environment. It stays null if the data
					// model lacks the expected dictionary.
					_tree = interaledDataModel["tree"] as Melmedex.Common.Interop.DSObjectsAuto.IDSTreeRootAuto;
				}
			}
		}

		/// <summary>
		/// Returns false for every entry, whatever the parse yields.
		/// </summary>
		public bool visibilityPredicate(Melmedex.Common.Interop.WBGUIDriver.IWBMenuListenerEntry pEntry)
		{
			var dirtyMechanicalListenerEntry = parseListenerEntry(pEntry);
			if (dirtyMechanicalListenerEntry.IsValid)
			{
				var id = dirtyMechanicalListenerEntry.ID;
			}
			return false;
		}

		DirtyMechanicalListenerEntry parseListenerEntry(Melmedex.Common.Interop.WBGUIDriver.IWBMenuListenerEntry pEntry)
		{
			var entry = new DirtyMechanicalListenerEntry();
			var xpath = pEntry.XPath;
			if (!string.IsNullOrEmpty(xpath))
			{
				var splittedXPath = xpath.Split("/".ToCharArray());
				if (splittedXPath.Count() > 1)
				{
					var rootName = splittedXPath[1];
					var idList = splittedXPath.Count() - 1;
					var toolbarNames = splittedXPath.Count() - 2;


					if (rootName.StartsWith("toolbarList"))
					{
						entry.GUILocation = "toolbarList";

					}
					if (rootName.StartsWith("topMenu"))
					{
						entry.GUILocation = "topMenu";
					}
					if (rootName.StartsWith("contextMenu"))
					{
						entry.GUILocation = "contextMenu";
					}
					var parentObjects = splittedXPath[toolbarNames].Split("@".ToCharArray());
					var currentObjects = splittedXPath[idList].Split("@".ToCharArray());

					var filter = "";

					// The filter is cleared before the current segment is searched for a stringid, so
					// a current segment without one leaves ID unset.
					foreach (var parentObject in parentObjects)
					{
						if (parentObject.StartsWith("stringid"))
						{
							filter = parentObject;
							break;
						}
					}


					if (filter != "")
					{
						var match = Regex.Match(filter, @"stringid='([\w]+)'");
						if (match.Success)
						{
							entry.ToolBarName = match.Groups[1].Value;
							entry.IsValid = true;
						}

					}

					filter = "";
					foreach (var currentObject in currentObjects)
					{
						if (currentObject.StartsWith("stringid"))
						{
							filter = currentObject;
							break;
						}
					}

					if (filter != "")
					{


						// Unlike the parent pattern, this one requires "']" right after the ID, so
						// it matches only a segment in that bracketed form.
						var match = Regex.Match(filter, @"stringid='([\w]+)']");
						if (match.Success)
						{
							entry.ID = match.Groups[1].Value;
						}
					}
				}
			}
			return entry;
		}

		public bool hasVisibilityPredicate(Melmedex.Common.Interop.WBGUIDriver.IWBMenuListenerEntry pEntry)
		{
			// If the first active branch isn't an IDSBranchAuto, the environment check is skipped
			// and only the entry lists decide. A branch whose environment is null or has no
			// matching FilterInfo returns false.
			if (_tree.FirstActiveBranch is Melmedex.Common.Interop.DSObjectsAuto.IDSBranchAuto b)
			{
				var activeEnv = b.Environment as Melmedex.Common.Interop.DSObjectsAuto.IDSEnvironmentAuto;
				var info = _filters.Find(o => activeEnv != null && o.EnvId == activeEnv.ID);
				if (info == null)
				{
					return false;
				}
			}

			var dirtyMechanicalListenerEntry = parseListenerEntry(pEntry);
			if (dirtyMechanicalListenerEntry.IsValid)
			{
				var id = dirtyMechanicalListenerEntry.ID;                
				var toolbarName = dirtyMechanicalListenerEntry.ToolBarName;
				// Toolbar names are tested first. An entry whose ID was never parsed has a null
				// ID, which matches no listed string.
				if (toolBarsToFilter.Contains(toolbarName))
				{
					return true;
				}

				if (StringIdToFilter.Contains(id))
				{
					return true;
				}

			}
			return false;
		}
	}

}
