/*
 * Builds replay.xml, which lists input files, and resolves the mesh file paths and the ICE
 * directory those files come from. WriteReplayXML gets the folder from getICEXMLFolder and picks
 * the file-to-element map from GetReplayXMLDictionary by Addin.GetForteMeshType. It then writes
 * one element per file, with the full path in a file attribute, into the setup directory. The MSH
 * helpers return a path through a ref argument, and GetParameterValueFromName searches an XML tree
 * for a named parameter element.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ForteAddin
{
	/// <summary>
	/// This class holds the utilities for ForteAddin
	/// </summary>
	internal class XMLFunction
	{
		internal static void WriteReplayXML(IProtectedContext context = null)
		{
			// With no context passed, the current command context is used; without one, nothing is
			// written.
			if (context == null)
			{
				context = CurrentContext.AsCommandContext;
			}
			if (context == null)
			{
				return;
			}

			DataContainerReference ICESetupDataContainer;
			DataReference containerReference;
			Addin.GetSetupDataRefAndDataContainerRef(out ICESetupDataContainer, out containerReference);
			DataContainerReference ICESetupDataContainer2 = null;
			Addin.GetICESetupContainerRef(out ICESetupDataContainer2);
			// With no setup container found, or no folder on disk below, the method returns
			// without writing any file.
			if (ICESetupDataContainer2 == null)
			{
				return;
			}
			string xmlFolder = "";
			getICEXMLFolder(ref xmlFolder);
			if (!Directory.Exists(xmlFolder))	// directory not found, Run Simulation is not executed yet.
			{
				return;
			}
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			GetReplayXMLDictionary(ref dictionary);
			XElement xElement = new XElement("replay");
			// Each map entry becomes a child of the replay root: the key is joined onto the XML
			// folder, and the value names the element. For example, folder F and ForteBC.xml yield
			// a load_boundaries element whose file attribute is F combined with ForteBC.xml.
			using (Dictionary<string, string>.KeyCollection.Enumerator enumerator = dictionary.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string current = enumerator.Current;
					string text = Path.Combine(xmlFolder, current);
					XElement xElement2 = new XElement(dictionary[current]);
					xElement2.Add(new XAttribute("file", text));
					// Only the surface mesh gets a units attribute, set to metres.
					if (current == "ice-surface-mesh.msh")
					{
						xElement2.Add(new XAttribute("units", "m"));
					}
					xElement.Add(xElement2);
				}
			}
			string forteSetupDirPath = "";
			// replay.xml is resolved against the setup directory. Its parent directory is checked
			// or created first, and StreamWriter overwrites any existing file.
			forteSetupDirPath = Addin.GetForteSetupDirPath(_replayXML);
			string directoryName = Path.GetDirectoryName(forteSetupDirPath);
			string workableDirectory;
			Melmedex.Core.FileManagement.FileManager.CheckOrCreateWorkableDirectory(directoryName, out workableDirectory);
			using (StreamWriter streamWriter = new StreamWriter(forteSetupDirPath))
			{
				// WriteLine writes the element's string form, which is indented XML with no XML
				// declaration.
				streamWriter.WriteLine(xElement);
			}
		}

		internal static void GetReplayXMLDictionary(ref Dictionary<string, string> lXMLFileMap)
		{
			// Entries are added to the caller's map, replacing same-named keys. Mesh type 0 gives
			// five input files; any other value gives only the sector mesh and the boundary file.
			if (Addin.GetForteMeshType() == 0)
			{
				lXMLFileMap["ice-surface-mesh.msh"] = "load_geometry";
				lXMLFileMap["ForteMeshControl.xml"] = "load_mesh_controls";
				lXMLFileMap["ForteProfiles.xml"] = "load_profiles";
				lXMLFileMap["ForteBC.xml"] = "load_boundaries";
				lXMLFileMap["ForteInititialization.xml"] = "load_initialization";
			}
			else
			{
				lXMLFileMap["smg-out.fmsh"] = "load_geometry";
				lXMLFileMap["ForteBC.xml"] = "load_boundaries";
			}
		}

		internal static void GetSectorMSHFileName(DataContainerReference ICESetupDataContainer, ref string oCurrentMSHFileName, Melmedex.Core.Commands.IProtectedContext context = null)
		{
			if (context == null)
			{
				context = CurrentContext.AsCommandContext;
			}
			if (context == null)
			{
				return;
			}
			DataReference systemReferenceFromContainerReference = Addin.GetSystemReferenceFromContainerReference(context, ICESetupDataContainer);
			GetContainerForSystemComponentQuery.InvokeAndWait(context, systemReferenceFromContainerReference, "ICE");
			string uniqueSystemDirectoryNameForContainerQuery = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, ICESetupDataContainer);
			Path.Combine(uniqueSystemDirectoryNameForContainerQuery, ICESetupDataContainer.BaseName);
			string designPointWorkDirectoryName = context.Project.FileManager.DesignPointWorkDirectoryName;
			// The path is the ICE add-in directory under the base design point directory for this
			// system, plus the fixed name smg-out.fmsh. The file's existence is not checked.
			string addinDirectoryPath = context.Project.FileManager.GetAddinDirectoryPath(context.Project.FileManager.BaseDesignPointDirectoryName, uniqueSystemDirectoryNameForContainerQuery, "ICE");
			oCurrentMSHFileName = Path.Combine(addinDirectoryPath, "smg-out.fmsh");
		}

		internal static void GetAutoMSHFileName(DataContainerReference ICESetupDataContainer, ref string oCurrentMSHFileName, Melmedex.Core.Commands.IProtectedContext context = null)
		{
			if (context == null)
			{
				context = CurrentContext.AsCommandContext;
			}
			if (context == null)
			{
				return;
			}
			DataReference systemReferenceFromContainerReference = Addin.GetSystemReferenceFromContainerReference(context, ICESetupDataContainer);
			GetContainerForSystemComponentQuery.InvokeAndWait(context, systemReferenceFromContainerReference, "ICE");
			string uniqueSystemDirectoryNameForContainerQuery = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, ICESetupDataContainer);
			Path.Combine(uniqueSystemDirectoryNameForContainerQuery, ICESetupDataContainer.BaseName);
			string designPointWorkDirectoryName = context.Project.FileManager.DesignPointWorkDirectoryName;
			string addinDirectoryPath = context.Project.FileManager.GetAddinDirectoryPath(context.Project.FileManager.BaseDesignPointDirectoryName, uniqueSystemDirectoryNameForContainerQuery, "ICE");
			// Same directory as GetSectorMSHFileName, but naming the surface mesh file
			// ice-surface-mesh.msh.
			oCurrentMSHFileName = Path.Combine(addinDirectoryPath, "ice-surface-mesh.msh");
		}

		// Get current mesh source file name
		internal static void GetCurrentMSHFileName(DataContainerReference ICESetupDataContainer, ref string oCurrentMSHFileName, Melmedex.Core.Commands.IProtectedContext context = null)
		{
			if (context == null)
			{
				context = CurrentContext.AsCommandContext;
			}
			if (context == null)
			{
				return;
			}
			DataReference systemReferenceFromContainerReference = Addin.GetSystemReferenceFromContainerReference(context, ICESetupDataContainer);
			GetContainerForSystemComponentQuery.InvokeAndWait(context, systemReferenceFromContainerReference, "ICE");
			DataContainerReference dataContainerReference = null;
			if (systemReferenceFromContainerReference == null)
			{
				return;
			}
			// Follows the chain from the system to its Mesh container, then to the meshing
			// command's mesh entity, its TransferFile and that file's Location. A null at any step
			// returns early and leaves the ref argument unchanged.
			dataContainerReference = GetContainerForSystemComponentQuery.InvokeAndWait(context, systemReferenceFromContainerReference, "Mesh");
			Output<DataReference> output = new Output<DataReference>();
			ArgumentDictionary argumentDictionary = new ArgumentDictionary();
			argumentDictionary.Add("Container", dataContainerReference);
			argumentDictionary.Add("DataEntity", output);
			if (dataContainerReference != null)
			{
				context.InvokeAsync("Meshing.GetMechanicalMeshFile", argumentDictionary).Wait();
			}
			DataReference dataReference = output.Get();
			if (dataReference == null)
			{
				return;
			}
			DataReference dataReference2 = (DataReference)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, dataReference, "TransferFile");
			if (dataReference2 == null)
			{
				return;
			}
			oCurrentMSHFileName = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, dataReference2, "Location");
		}

		internal static void getICEXMLFolder(ref string path, Melmedex.Core.Commands.IProtectedContext context = null)
		{
			// The path is cleared first, so every early return yields an empty string rather than
			// the caller's value.
			path = "";
			if (context == null)
			{
				context = CurrentContext.AsCommandContext;
			}
			if (context == null)
			{
				return;
			}

			DataContainerReference ICESetupDataContainer;
			DataReference containerReference;
			Addin.GetSetupDataRefAndDataContainerRef(out ICESetupDataContainer, out containerReference);
			DataContainerReference ICESetupDataContainer2 = null;
			Addin.GetICESetupContainerRef(out ICESetupDataContainer2);
			if (ICESetupDataContainer2 == null)
			{
				return;
			}
			// From here on, the lookups use CurrentContext, not the context argument. The result
			// is the ICE add-in directory under the design point work directory, unlike the MSH
			// helpers, which use the base design point directory.
			DataReference systemReferenceFromContainerReference = Addin.GetSystemReferenceFromContainerReference(CurrentContext.AsCommandContext, ICESetupDataContainer2);
			DataContainerReference dataContainerReference = GetContainerForSystemComponentQuery.InvokeAndWait(systemReferenceFromContainerReference, "ICE");
			string uniqueSystemDirectoryNameForContainerQuery = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(CurrentContext.AsCommandContext, dataContainerReference);
			string designPointWorkDirectoryName = CurrentContext.AsQueryContext.Project.FileManager.DesignPointWorkDirectoryName;
			string addinDirectoryPath = CurrentContext.AsQueryContext.Project.FileManager.GetAddinDirectoryPath(designPointWorkDirectoryName, uniqueSystemDirectoryNameForContainerQuery, "ICE");
			path = addinDirectoryPath;
		}

        /// <summary>
        /// Depth-first search for the first parameter element whose name attribute equals lName,
        /// returning that element's value attribute, or an empty string if there is none. For
        /// example, if a child a of iElement holds a parameter with name "rpm" and value "1200",
        /// searching for "rpm" recurses into a and returns "1200".
        /// </summary>
        internal static string GetParameterValueFromName(string lName, XElement iElement)
        {
            string name = "";
            foreach (XElement el in iElement.Elements())
            {
                if (el.Name.LocalName == "parameter")
                {
                    string elementName = "";
                    string elementValue = "";
                    foreach (XAttribute atr in el.Attributes())
                    {
                        if (atr.Name == "name")
                        {
                            elementName = atr.Value;
                        }
                        else if (atr.Name == "value")
                        {
                            elementValue = atr.Value;
                        }
                    }
                    // A parameter that does not match is not searched inside; the loop moves on to
                    // its next sibling.
                    if (elementName == lName)
                    {
                        name = elementValue;
                        break;
                    }
                }
                else
                {
                    // The search stops at the first subtree that yields a value.
                    name = GetParameterValueFromName(lName, el);
                    // A nested match whose value is empty also reads as not found here, so the
                    // search goes on with later siblings.
                    if (name != "")
                    {
                        break;
                    }
                }
            }
            return name;
        }

	    /// <summary>
	    /// The replay file name, which WriteReplayXML resolves against the setup directory.
	    /// </summary>
	    public static string _replayXML = "replay.xml";

		public static int _forteMeshOption = 1;
	}
}
