using System;
using System.IO;
using System.Text;
using Melmedex.Utilities;
using Melmedex.DesignModeler.Core;

namespace Melmedex.DesignModeler.Utilities.CAD
{
    /// <summary>
    /// Utilities for working with CAD files
    /// </summary>
    public class CadUtilities
    {
        /// <summary>
        /// Autodetects CAD import file type. Method to be run on client side
        /// </summary>
        /// <param name="cadFile">name of CAD file including complete specified full path</param>
        public static string GetCADSourceType(string cadFile)
        {
            string extension = Melmedex.DesignModeler.Core.Addin.GetFileSuffix(cadFile);

            // This substring test matches anywhere in the path, so a folder name containing "prt"
            // or "asm" also enters this branch.
            if ((cadFile.IndexOf("prt", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                || (cadFile.IndexOf("asm", 0, StringComparison.CurrentCultureIgnoreCase) != -1))
            {
                try
                {
                    // Pro/E is tested before Teamcenter, so a name that passes both checks is
                    // reported as ProEngineer.
                    if (CadUtilities.IsProEFile(cadFile))
                    {
                        return "ProEngineer";
                    }
                    else if (CadUtilities.IsTeamcenterFile(cadFile))
                    {
                        return "Unigraphics";
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // Extension comparisons are exact, so this relies on GetFileSuffix returning the
            // suffix in upper case.
            if (extension == "PRT" || CadUtilities.IsTeamcenterFile(cadFile))
            {
                return "Unigraphics";
            }
            else if (extension == "ASM")
            {
                // A plain ASM file that failed the Pro/E header check falls through to Solid Edge
                // here.
                return "Solid Edge";
            }
            else if (extension == "ANF")
            {
                return "MELMEDEX";
            }
            else if (extension == "BGD")
            {
                return "bladegen";
            }
            else if (extension == "MCNP")
            {
                return "mcnp";
            }
            else if (extension == "STL")
            {
                return "stl";
            }
            else if (extension == "AMF")
            {
                return "amf";
            }
            else if (extension == "OBJ")
            {
                return "obj";
            }
            else if (extension == "PLY")
            {
                return "ply";
            }
            else if (extension == "ZIP")
            {
                return "zip";
            }
            else if (extension == "PMDB")
            {
                return "MELMEDEX";
            }


            try
            {
                // The plug-in key path embeds the running version string, so plug-ins registered
                // under another version are not seen.
                string cadIntegrationKeyName = "/SOFTWARE/MELMEDEX, Inc./v" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString + "/CADIntegration/PlugIns";
                Melmedex.Utilities.Registry.RegistryKey subKey = Melmedex.Utilities.Registry.Registry.OpenKey(cadIntegrationKeyName);
                int subkeyCount = subKey.SubKeyCount;
                for (int keyCount = 0; keyCount < subkeyCount; keyCount++)
                {
                    string subKeyName = subKey.GetSubKeyNameAtIndex(keyCount);
                    Melmedex.Utilities.Registry.RegistryKey cadTypekey = subKey.OpenSubKey(subKeyName);
                    int valueCount = cadTypekey.NumberOfValues;
                    for (int valueIndex = 0; valueIndex < valueCount; valueIndex++)
                    {
                        string valuename = cadTypekey.GetValueName(valueIndex);
                        if (valuename == "Extensions")
                        {
                            // Extensions is a semicolon list such as "*.igs;*.iges"; each entry
                            // loses leading '*' and '.' before the match.
                            string cadFileExts = cadTypekey.GetValue(valuename).ToString().ToUpper();
                            char[] delim = { ';' };
                            foreach (string ext in cadFileExts.Split(delim))
                            {
                                if (ext.TrimStart(new char[] { (char)'*', (char)'.' }) == extension)
                                {
                                    // The first plug-in whose list contains the extension wins, in
                                    // registry enumeration order.
                                    return subKeyName;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            // Reached when neither the fixed table nor any installed plug-in claims the extension.
            throw new Exception("Unknown CAD file type");
        }

        /// <summary>
        /// Checks to see if provided file is a Pro/e file
        /// </summary>
        /// <param name="proeFileName">the file name to check to see if it is a Pro/e file</param>
        /// <returns>True if the file is a Pro/e file, else false</returns>
        public static bool IsProEFile(string proeFileName)
        {
            if (string.IsNullOrEmpty(proeFileName))
            {
                return false;
            }

            // Names without "prt" or "asm" anywhere are rejected before any prefix or disk check.
            if (((proeFileName.IndexOf("prt", 0, StringComparison.CurrentCultureIgnoreCase) == -1) &&
                 (proeFileName.IndexOf("asm", 0, StringComparison.CurrentCultureIgnoreCase) == -1)))
            {
                return false;
            }

            //  || is the new path separator. The ecad modeler uses the new path separator as the key. So check this first.
            //  Cannot make use of Unigraphics since it is common for both NX and PRT files.
            if (proeFileName.IndexOf("||", 0) != -1 ||
                proeFileName.StartsWith("wtws:", true, null) == true ||
                proeFileName.StartsWith("wtpub:", true, null) == true ||
                proeFileName.StartsWith("ilcs:", true, null) == true ||
                proeFileName.StartsWith("ilws:", true, null) == true ||
                proeFileName.StartsWith("wpp:", true, null) == true)
            {
                return true;
            }

            // check if the provided file is a valid Pro/e file.
            // Get the extension
            string extension = Path.GetExtension(proeFileName).TrimStart(new char[] { '.' }).ToUpper();
            // if the extension is .prt or .asm this is a Pro/E file
            // if the extension is a number as well then it is an Windchill repository file which is also
            // a Pro/E file
            int ret;
            // A purely numeric extension, e.g. "part.prt.3" giving "3", counts as a Pro/E file
            // without touching the disk.
            if ((extension != "PRT") && (extension != "ASM") && (Int32.TryParse(extension, out ret)))
            {
                return true;
            }

            // check the file validity
            if (!File.Exists(proeFileName))
            {
                return false;
            }

            // read the header to calculate similarity of the file
            FileStream proeFile = null;

            try
            {
                proeFile = File.OpenRead(proeFileName);
            }
            catch (Exception)
            {
                return false;
            }

            // Only the first 80 bytes are read; a shorter file leaves the rest zero, which does
            // not affect the marker search.
            byte[] byteArray = new byte[80];
            proeFile.Read(byteArray, 0, 80);
            proeFile.Close();

            ASCIIEncoding ascii = new ASCIIEncoding();
            string s = ascii.GetString(byteArray);
            // The header marker is searched as ASCII text anywhere in those 80 bytes.
            if (s.IndexOf("#UGC:") != -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check whether a filename points to a file in Teamcenter
        /// </summary>
        /// <param name="cadFile">Filename to check</param>
        /// <returns>true if this is a Teamcenter file. Else false</returns>
        public static bool IsTeamcenterFile(string cadFile)
        {
            if (cadFile == null || cadFile == "")
                return false;

            // Only a leading percent sign marks a Teamcenter name; the comparison is
            // culture-sensitive.
            return cadFile.StartsWith("%");
        }
    }
}
