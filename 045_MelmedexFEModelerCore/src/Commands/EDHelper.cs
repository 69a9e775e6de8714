/*
 * Supports engineering-data lookups for the finite element modeler. GetMaterialMap finds the
 * system's engineering data component and maps each material's source name to its display name.
 * GetResourceFileName derives the path of the resources XML file kept beside a model in the
 * modeler's add-in directory. Both take an IFullContext and block on the commands and queries they
 * call.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Melmedex.FEModeler.Core.Commands
{
    public class EDHelper
    {
        public static Dictionary<string, string> GetMaterialMap(IFullContext context, DataContainerReference Container)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            DataReference system = Addin.GetSystemReferenceFromFEMContainerReference(context, Container);

            DataContainerReference engDataContainer = null;
            DataContainerReference cont = null;

            // The first component whose data container has the engineering data container type is
            // used, and later matching components are ignored. With no match, the method returns
            // an empty map.
            List<DataReference> comps = DataModelHelper.GetProperty<List<DataReference>>(context, system, "Components");
            foreach (DataReference comp in comps)
            {
                cont = DataModelHelper.GetProperty<DataContainerReference>(context, comp, "DataContainer");
                if (context.Project.GetContainerType(cont) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                {
                    engDataContainer = cont;
                    break;
                }
            }

            if(engDataContainer != null)
            {
                Melmedex.Core.Commands.Output<DataReferenceSet> materialsOut = new Melmedex.Core.Commands.Output<DataReferenceSet>();
                Melmedex.Core.Commands.ArgumentDictionary arguments = new Melmedex.Core.Commands.ArgumentDictionary();
                arguments.Add("EngDataContainer", engDataContainer);
                // A null Query is passed together with an output slot. The command is awaited
                // synchronously, and its material set is read from materialsOut afterwards.
                arguments.Add("Query", null);
                arguments.Add("Materials", materialsOut);
                context.InvokeAsync("EngData.GetMaterials", arguments).Wait();
                foreach (DataReference material in materialsOut.Get())
                {
                    string displayname = null;
                    string nameinsource = null;

                    using (context.ContainerReadLock(material.Container))
                    {
                        try
                        {
                            displayname = DataModelHelper.GetProperty<string>(context, material, "DisplayName");
                            nameinsource = DataModelHelper.GetProperty<string>(context, material, "NameInSource");

                            // Keys are NameInSource values, and the first material with a given
                            // key wins. Any exception while reading or adding skips just that
                            // material, including a null NameInSource that the dictionary rejects.
                            if (map.ContainsKey(nameinsource))
                            {
                                continue;                               
                            }
                            map.Add(nameinsource, displayname);
                        }
                        catch (System.Exception)
                        {
                            
                        }
                    }
                }
            }
            return map;
        }

        public static string GetResourceFileName(IFullContext context, DataContainerReference container, string sFEModelFileName)
        {
            // A null or empty directory name yields an empty string instead of a path, so callers
            // have to check for "".
            string systemDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            if (string.IsNullOrEmpty(systemDirName))
            {
                System.Console.WriteLine("FEM: The System Directory should not be null : BUG ?");
                return "";
            }
            string activeADirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirName, "FEModeler");
            StringBuilder sbpath = new StringBuilder(activeADirectory);
            sbpath.Append(Path.DirectorySeparatorChar);

            // The directory and extension of the model name are dropped and the suffix is appended
            // directly, so "sub/model.fem" becomes the add-in directory plus "modelResources.xml".
            string sModelFileNameWithoutExt = Path.GetFileNameWithoutExtension(sFEModelFileName);
            sbpath.Append(sModelFileNameWithoutExt);
            sbpath.Append("Resources.xml");

            return sbpath.ToString();
        }
    }
}
