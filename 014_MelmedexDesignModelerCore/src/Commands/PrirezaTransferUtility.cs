/*
 * Helpers for Prireza CAD files attached to a geometry container. One method copies a linked
 * data-source file together with the project file it names. The others find, register and
 * unregister entries in the geometry's "RegisteredExternalFilesInfo" dictionary property. An entry
 * counts as a Prireza file when Addin.GetFileSuffix of its FilePathInDM returns "ANSTSYS". The
 * registry methods read that dictionary with GetProperty, change it, and store it again with
 * SetProperty.
 */
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.DesignModeler.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using System.IO;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.ProjectSystem;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    public class PrirezaTransferUtility
    {
        /// <summary>
        /// Plain string equality, so the match is ordinal and case-sensitive.
        /// </summary>
        public static Boolean IsPrirezaCADFile(String fileLocation)
        {
            return (Addin.GetFileSuffix(fileLocation) == "ANSTSYS");
        }

        /// <summary>
        /// Rewrites newLocation from a backup copy so that its DesktopProjectRelPath entry names a
        /// copy of the project file placed beside newLocation. Example: with uniqueSystemName
        /// "Sys1", a line naming 'proj.prj' copies proj.prj from fileLocation's folder to
        /// newLocation's folder as Sys1.prj, and the line is written as a tab followed by
        /// DesktopProjectRelPath='Sys1.prj'.
        /// </summary>
        public static void CopyLinkedDataSource(IFullContext context, DataReference outputFile, String fileLocation, String newLocation, String uniqueSystemName)
        {
            string oldCd = Environment.CurrentDirectory;
            string tempFile = newLocation + ".backup";
            // Overwrite is allowed so a leftover backup does not stop the copy; newLocation must
            // already exist.
            File.Copy(newLocation, tempFile, true);
            StreamReader sr = null;
            StreamWriter sw = null;
            try
            {
                sr = new StreamReader(tempFile);
                sw = new StreamWriter(newLocation);
                System.IO.FileInfo fileLocationInfo = new FileInfo(fileLocation);
                System.IO.FileInfo newLocationInfo = new FileInfo(newLocation);
                // FileInfo resolves relative paths against the current directory, so the path read
                // from the file resolves against fileLocation's folder; the finally block restores
                // the old directory.
                Environment.CurrentDirectory = fileLocationInfo.DirectoryName;

                String line = "";
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Contains("DesktopProjectRelPath"))
                    {
                        // Takes the text after the first '='; with no '=', IndexOf gives -1 and
                        // the whole line is used.
                        String filePath = line.Substring(line.IndexOf("=") + 1);
                        filePath = filePath.Replace("'", "");
                        FileInfo prirezaProjectFile = new FileInfo(filePath);
                        String projType = System.IO.Path.GetExtension(prirezaProjectFile.FullName);
                        string newFileName = uniqueSystemName + projType;
                        string newFilePath = newLocationInfo.DirectoryName + System.IO.Path.DirectorySeparatorChar + newFileName;
                        // Copy without overwrite throws if the target name already exists.
                        File.Copy(prirezaProjectFile.FullName, newFilePath);
                        // The whole line is replaced, so any other text on it is dropped; lines
                        // without the key are copied unchanged.
                        line = "\tDesktopProjectRelPath='" + newFileName + "'";
                    }
                    sw.WriteLine(line);
                }
            }
            finally
            {
                // The writer closes before the backup is deleted, and this cleanup runs even when
                // a read, copy or write throws.
                if (sw != null)
                    sw.Close();
                if (sr != null)
                    sr.Close();
                File.Delete(tempFile);
                Environment.CurrentDirectory = oldCd;
            }
        }

        public static DataReference GetActivePrirezaFile(IFullContext context, DataReference geomDataRef)
        {
            //We assume we only need to know about at most 1 ANSTSYS file

            var registeredInfo = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef, "RegisteredExternalFilesInfo");
            // Returns the key of the first match in dictionary enumeration order, or null when
            // nothing matches.
            foreach (KeyValuePair<DataReference, RegisteredFileInfo> entry in registeredInfo)
            {
                if (Addin.GetFileSuffix(entry.Value.FilePathInDM) == "ANSTSYS")
                {
                    return entry.Key;
                }
            }
            return null;
        }

        public static DataReference RegisterFileReference(IFullContext context, DataContainerReference container, DataReference prirezaReference, String fileName)
        {
            DataReference newDataRef = null;
            DataReference geomRef = Addin.GetDataReferenceFromContainer(context, container, "Geometry");
            DataReference tmpDataRef = PrirezaTransferUtility.GetActivePrirezaFile(context, geomRef);
            // An already registered Prireza file is reused, and fileName is then ignored.
            if (tmpDataRef != null)
            {
                newDataRef = tmpDataRef;
            }
            else
            {
                newDataRef = Addin.RegisterGeometryFile(context, container, fileName);
                // Read after registering so the dictionary holds newDataRef's entry, which gets
                // the source's PrirezaSystemType as its CadSourceType; with no entry, nothing is
                // written back.
                var registeredInfo = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomRef, "RegisteredExternalFilesInfo");
                String PrirezaSystemType = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<String>(context, prirezaReference, "PrirezaSystemType");

                RegisteredFileInfo info = null;
                if (registeredInfo.TryGetValue(newDataRef, out info))
                {
                    info.CadSourceType = PrirezaSystemType;
                    Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomRef, "RegisteredExternalFilesInfo", registeredInfo);
                }
            }
            return newDataRef;
        }

        public static void UnregisterAllFileReferences(IFullContext context, DataContainerReference container)
        {
            DataReference geomDataRef = Addin.GetDataReferenceFromContainer(context, container, "Geometry");
            Dictionary<DataReference, RegisteredFileInfo> registeredInfo = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef, "RegisteredExternalFilesInfo");
            // Matches are gathered first because removing from a Dictionary while enumerating it
            // throws InvalidOperationException.
            var dataRefDeleteList = new List<DataReference>();
            foreach (KeyValuePair<DataReference, RegisteredFileInfo> entry in registeredInfo)
            {
                if (Addin.GetFileSuffix(entry.Value.FilePathInDM) == "ANSTSYS")
                {
                    dataRefDeleteList.Add(entry.Key);
                }
            }
            RegisteredFileInfo info = null;
            foreach (DataReference deleteReference in dataRefDeleteList)
            {
                info = null;
                if (registeredInfo.TryGetValue(deleteReference, out info))
                {
                    registeredInfo.Remove(deleteReference);
                }
                // Unregister failures are swallowed so the remaining references are still
                // processed; their entries stay removed from the dictionary.
                try
                {
                    Addin.UnregisterGeometryFile(context, container, deleteReference, true);
                }
                catch (Exception)
                {
                }
            }
            // Written back once, and only when something was removed.
            if (dataRefDeleteList.Count > 0)
            {
                Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef, "RegisteredExternalFilesInfo", registeredInfo);
            }
        }

        /// <summary>
        /// Unlike UnregisterAllFileReferences, removes only the entry GetActivePrirezaFile returns,
        /// writing the dictionary back, when that entry is present, before unregistering the file.
        /// </summary>
        public static void UnregisterFileReference(IFullContext context, DataContainerReference container)
        {
            DataReference geomDataRef = Addin.GetDataReferenceFromContainer(context, container, "Geometry");
            DataReference activePrirezaFileRef = PrirezaTransferUtility.GetActivePrirezaFile(context, geomDataRef);
            var registeredInfo = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef, "RegisteredExternalFilesInfo");
            RegisteredFileInfo info = null;
            // activePrirezaFileRef is null when nothing is registered; there is then nothing to do.
            if (activePrirezaFileRef == null)
                return;
            if (registeredInfo.TryGetValue(activePrirezaFileRef, out info))
            {
                registeredInfo.Remove(activePrirezaFileRef);
                Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<Dictionary<DataReference, RegisteredFileInfo>>(context, geomDataRef, "RegisteredExternalFilesInfo", registeredInfo);
            }
            // Errors here are ignored; the dictionary change already written stays.
            try
            {
                Addin.UnregisterGeometryFile(context, container, activePrirezaFileRef, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns null if either path is null or empty; both must be absolute or new Uri throws. A
        /// folder fromPath needs a trailing separator: from C:\a\b\ to C:\a\c\d.txt gives
        /// ..\c\d.txt, but from C:\a\b it gives c\d.txt.
        /// </summary>
        private static string MakeRelativePath(string fromPath, string toPath)
        {
            if (String.IsNullOrEmpty(fromPath) || String.IsNullOrEmpty(toPath))
                return null;

            Uri fromUri = new Uri(fromPath);
            Uri toUri = new Uri(toPath);

            Uri relativeUri = fromUri.MakeRelativeUri(toUri);
            // Unescaping turns sequences such as %20 back into characters before '/' becomes the
            // platform separator.
            String relativePath = Uri.UnescapeDataString(relativeUri.ToString());

            return relativePath.Replace('/', Path.DirectorySeparatorChar);
        }
    }

}
