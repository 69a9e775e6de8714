using Melmedex.Utilities;
using Microsoft.Win32;
using System;
using MySysIO = System.IO;
using Reg = Melmedex.Utilities.Registry;

namespace Melmedex.DesignModeler.Utilities.CAD
{
    /// <summary>
    /// This class contains helper functions for working with Teamcenter via CAD Integration
    /// </summary>
    public class TeamcenterUtilities
    {
        #region Private Fields

        /// <summary>
        /// This is the registry key for the Teamcenter CAD Integration
        /// </summary>
        private static Reg.RegistryKey TeamcenterRegistryKey;

        /// <summary>
        /// This is the path to the Teamcenter information within the registry associated with the current product version.
        /// </summary>
        static string RegistryKeyPath = @"SOFTWARE\MELMEDEX, Inc.\" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.DirectoryString + @"\CADIntegration\PlugIns\Teamcenter";

        #endregion


        #region Public String Utility Methods

        /// <summary>
        /// This methods checks if the string passed in has spaces only.  For example, " " has spaces only, but "" does not.
        /// </summary>
        /// <param name="str">The string that should be checked for spaces only.</param>
        /// <returns>Returns true if the string has spaces only.</returns>
        public static bool IsSpacesOnly(string str)
        {
            // An empty string counts as not "spaces only"; IsNullEmptyOrSpaces handles empty
            // separately.
            if (String.IsNullOrEmpty(str))
                return false;

            // TrimStart removes every kind of whitespace, so tabs and newlines also count as
            // spaces here. Example: "\t " returns true.
            string str_trimmed_start = str.TrimStart();
            if (str.Length != 0 && str_trimmed_start.Length == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// This methods checks if the string passed in is either null or empty or has all spaces.
        /// </summary>
        /// <param name="str">The string that should be checked for spaces only.</param>
        /// <returns>Returns true if the string has spaces only.</returns>
        public static bool IsNullEmptyOrSpaces(string str)
        {
            if (String.IsNullOrEmpty(str) || IsSpacesOnly(str))
                return true;
            return false;
        }

        #endregion

        #region Teamcenter Item Utilities

        /// <summary>
        /// The ComparePaths method compares two file path strings.
        /// Comparison of paths is complicated by the fact that path strings passed do not have to be fully resolved. 
        /// The paths like this can refer to the same file and need to be compared using full paths. For example:
        /// C:\a\b\..\c" and "C:\a\c". Also, the file path string could contain a trailing backslash or lack one.
        /// "C:\a\b" == "C:\a\b\." == "C:\a\b\" and so on. Also casing is important to take into account when 
        /// we are comparing. See Microsoft article http://msdn.microsoft.com/en-us/library/aa129186%28v=msdn.10%29.aspx for more information
        /// However using CultureInfo.InvariantCulture.CompareInfo.Compare appears to match how MFC goes about comparing strings.
        /// </summary>     
        /// <param name="firstPath">The first file path to be compared. Also known as the "current" path.</param>
        /// <param name="secondPath">The second path to be compared. Also known as the "old" path.</param>
        /// <returns>If the return value is less than zero, then the first path is "less" than the second one.
        /// If the return value is zero, then the first path and the second path are "the same".
        /// If the return value is greater than zero, then the first path is "greater" than the second one.</returns>
        public static int ComparePaths(string firstPath, string secondPath)
        {
            int retValue = 0;
            // On Unix, file names are case-sensitive, so the ordinal culture compare keeps case.
            // Elsewhere, case is ignored.
            if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                // GetFullPath resolves "." and ".." segments, and TrimEnd removes trailing
                // separators. Example: "C:\a\b\..\c\" and "C:\a\c" both become "C:\a\c" and
                // compare as 0.
                string fullFirstPath = MySysIO.Path.GetFullPath(firstPath).TrimEnd(MySysIO.Path.DirectorySeparatorChar);
                string fullSecondPath = MySysIO.Path.GetFullPath(secondPath).TrimEnd(MySysIO.Path.DirectorySeparatorChar);
                retValue = String.Compare(fullFirstPath, fullSecondPath);
            }
            else
            {
                // These two lines are the same as in the Unix branch. Only the comparison mode
                // differs between the branches.
                string fullFirstPath = MySysIO.Path.GetFullPath(firstPath).TrimEnd(MySysIO.Path.DirectorySeparatorChar);
                string fullSecondPath = MySysIO.Path.GetFullPath(secondPath).TrimEnd(MySysIO.Path.DirectorySeparatorChar);
                retValue = String.Compare(fullFirstPath, fullSecondPath, StringComparison.InvariantCultureIgnoreCase);
            }

            return retValue;
        }

        /// <summary>
        /// This function expects that in the multiprocessing environment, it might be possible that the 
        /// file id and the revision Id could have the same query string. It tries to compare the 2 URIs 
        /// Fileid, RevisionID combination. Using the UriBuilder or NameValueCollection does not work 
        /// because they both could sort individual properties. UriBuilder logic internally calls a regular 
        /// expression based sorting and NameValueCollection sorts the contents alphabetically. So any 2 
        /// revisions ie ending with ABC010 and ABC011 will fail comparision with these methods.
        /// </summary>
        public static int CompareUris(string firstUri, string secondUri)
        {
            int retValue = 0;
            try
            {
                Uri newUri = new Uri(firstUri);
                Uri oldUri = new Uri(secondUri);
                // Only AbsolutePath is compared, so the scheme, host and query string play no
                // part. Two URIs that differ only after the "?" compare equal, and letter case in
                // the path is ignored.
                retValue = String.Compare(newUri.AbsolutePath, oldUri.AbsolutePath, StringComparison.InvariantCultureIgnoreCase);
            }
            catch (UriFormatException)
            {
                // -1 only marks that a string could not be parsed as a URI. It is not an ordering,
                // and the caller treats it as "not equal".
                retValue = -1;
            }
            return retValue;
        }

        //Used to compare the paths passed in as parameters.
        public static int CompareUriOrPaths(string firstUriOrPath, string secondUriOrPath)
        {
            //Always fails the first comparisson since we are doing a path comparisson.
            int retValue = 1;
            // The URI comparison is tried first. A result of zero is final, and any other result,
            // including -1 for text that is not a URI, is replaced by the file path comparison
            // below.
            retValue = CompareUris(firstUriOrPath, secondUriOrPath);

            //Asserting that the previous call to CompareUris should have succeeded. So this is just a 
            // double check to make sure that if the call to CompareUris failed, we still compare it
            // for the UMC case where Uri is of the format X:\\abc\\file.txt;View-Name
            if (retValue == 0)
                return retValue;

            try
            {
                // GetFullPath throws for strings that are not valid local paths, such as a path
                // with a ";View-Name" suffix on some inputs. In that case retValue keeps the
                // non-zero URI result, so the pair counts as different.
                retValue = TeamcenterUtilities.ComparePaths(firstUriOrPath, secondUriOrPath);
            }
            catch
            {
                // The comparison may fail since the assumption here is that the system path is local.
                // So we let the comparison fail. For the failure case, we let the geom system despatch
                // to UMC, ECAD providers. Nothing is lost in this case, since assumption was wrong
                // and we would have made a wrong optimization.
            }
            return retValue;
        }
        #endregion

        #region Teamcenter Registry Utilities

        /// <summary>
        /// This function loads the registry key for the teamcenter preferences.
        /// </summary>
        /// <returns>Returns true if successful</returns>
        private static bool OpenRegistryKey()
        {
            // The key is opened once and cached in the static field. Every public getter and
            // setter closes it again in its finally block, so each call reopens the key from the
            // registry.
            if (TeamcenterRegistryKey == null)
            {
                // TryOpenKey returns null when the key is absent. Callers then get an empty string
                // or null instead of an error.
                TeamcenterRegistryKey = Reg.Registry.TryOpenKey(RegistryKeyPath);
            }
            return (TeamcenterRegistryKey != null);
        }

        /// <summary>
        /// This functon closes the registry key for the teamcenter preferences.
        /// </summary>
        /// <returns>Returns true if successful</returns>
        private static bool CloseRegistryKey()
        {
            if (TeamcenterRegistryKey != null)
            {
                TeamcenterRegistryKey.Close();
                TeamcenterRegistryKey = null;
            }
            return (TeamcenterRegistryKey == null);
        }

        /// <summary>
        /// This function creates the Teamcenter registry key under Software\MELMEDEX, Inc.\&lt;version&gt;\CADIntegration\PlugIns\Teamcenter
        /// </summary>
        /// <returns>Returns true if successful</returns>
        private static bool CreateRegistryKey()
        {
            TeamcenterRegistryKey = Reg.Registry.CreateKey(RegistryKeyPath);
            return (TeamcenterRegistryKey != null);
        }

        #endregion

        #region Teamcenter Registry Setting Get Methods

        /// <summary>
        /// This function gets a setting from the Teamcenter registry key assuming the stored value type is a string.
        /// </summary>
        /// <param name="configName">Specifies the name of the value within the Teamcenter registry key that should be retrieved.</param>
        /// <returns>Returns the string if successful. String will be empty if value does not exist or could not be read due to security setting.</returns>
        public static string GetFromRegistry(string configName)
        {
            return GetFromRegistry(configName, null);
        }


        /// <summary>
        /// This function gets a setting from the Teamcenter registry key assuming the stored value type is a string.
        /// </summary>
        /// <param name="configName">Specifies the name of the value within the Teamcenter registry key that should be retrieved.</param>
        /// <returns>Returns the string if successful. String will be empty if value does not exist or could not be read due to security setting.</returns>
        public static string GetFromRegistry(string configName, MySysIO.ErrorEventHandler ErrorHandler)
        {
            // The result of the open is not checked here. The null test below covers a missing
            // key, and the finally block closes whatever was opened.
            OpenRegistryKey();
            string value = "";
            try
            {
                if (TeamcenterRegistryKey != null)
                {
                    value = TeamcenterRegistryKey.GetStringValue(configName);
                }
            }
            catch
            {
            }
            finally
            {
                CloseRegistryKey();
            }
            return value;
        }

        /// <summary>
        /// This function gets a setting from the Teamcenter registry key assuming the stored value type is specified by the configValueType parameter.
        /// </summary>
        /// <param name="configName">Specifies the name of the value within the Teamcenter registry key that should be retrieved.</param>
        /// <param name="configValueType">Specifies the value type to be returned.</param>
        /// <returns>Returns the object if successful. Object will be empty if value does not exist or could not be read due to security setting.</returns>
        public static object GetFromRegistry(string configName, Reg.RegistryValueType configValueType)
        {
            return GetFromRegistry(configName, configValueType, null);
        }

        /// <summary>
        /// This function gets a 32 bit value setting from the Teamcenter registry key.
        /// </summary>
        /// <param name="configName">Specifies the name of the value within the Teamcenter registry key that should be retrieved.</param>
        /// <returns>Returns the 32 bit value if successful. Returns the value of 0 if the value could not be read due to security setting or if value does not exist.</returns>
        public static int GetInt32FromRegistry(string configName)
        {
            // Reads the value as DWord. A missing or unreadable value gives null, which is mapped
            // to 0, so 0 cannot be told apart from an absent setting.
            object value = GetFromRegistry(configName, Reg.RegistryValueType.DWord, null);
            if (value != null)
                return (Int32)value;
            return 0;
        }

        /// <summary>
        /// This function gets a setting from the Teamcenter registry key assuming the stored value type is specified by the configValueType parameter.
        /// </summary>
        /// <param name="configName">Specifies the name of the value within the Teamcenter registry key that should be retrieved.</param>
        /// <param name="configValueType">Specifies the value type to be returned.</param>
        /// <returns>Returns the object if successful. Object will be empty if value does not exist or could not be read due to security setting.</returns>
        public static object GetFromRegistry(string configName, Reg.RegistryValueType configValueType, MySysIO.ErrorEventHandler ErrorHandler)
        {
            OpenRegistryKey();
            object value = null;
            try
            {
                if (TeamcenterRegistryKey != null)
                {
                    value = TeamcenterRegistryKey.GetValue(configName, configValueType);
                }
            }
            catch
            {
            }
            finally
            {
                CloseRegistryKey();
            }
            return value;
        }

        #endregion

        #region Teamcenter Registry Setting Set Methods

        /// <summary>
        /// This function allows a setting to be saved to the Teamcenter registry key.
        /// </summary>
        /// <param name="preferenceName">Defines the name of the value within the Teamcenter key that should be saved.</param>
        /// <param name="preferenceValue">Defines the value of the value within the Teamcenter key that should be saved.</param>
        /// <returns>Returns true if successful</returns>
        public static bool SaveToRegistry(string preferenceName, string preferenceValue)
        {
            return SaveToRegistry(preferenceName, preferenceValue, null);
        }

        /// <summary>
        /// This function allows a setting to be saved to the Teamcenter registry key.
        /// </summary>
        /// <param name="preferenceName">Defines the name of the value within the Teamcenter key that should be saved.</param>
        /// <param name="preferenceValue">Defines the value of the value within the Teamcenter key that should be saved.</param>
        /// <returns>Returns true if successful</returns>
        public static bool SaveToRegistry(string preferenceName, string preferenceValue, MySysIO.ErrorEventHandler ErrorHandler)
        {
            // The key is created only when it cannot be opened, so the first save on a machine
            // also creates the Teamcenter branch under the product version path.
            if (!OpenRegistryKey())
            {
                CreateRegistryKey();
            }
            try
            {
                // If creating the key also failed, nothing is written and the method returns
                // false.
                if (TeamcenterRegistryKey == null)
                {
                    return false;
                }
                TeamcenterRegistryKey.SetValue(preferenceName, preferenceValue);
            }
            catch
            {
                // The finally block still runs after this return, so the key is closed on failure
                // as well.
                return false;
            }
            finally
            {
                CloseRegistryKey();
            }
            return true;
        }

        /// <summary>
        /// This function allows a setting to be saved to the Teamcenter registry key.
        /// </summary>
        /// <param name="preferenceName">Defines the name of the value within the Teamcenter key that should be saved.</param>
        /// <param name="preferenceValue">Defines the value of the value within the Teamcenter key that should be saved.</param>
        /// <returns>Returns true if successful</returns>
        public static bool SaveToRegistry(string preferenceName, int preferenceValue)
        {
            return SaveToRegistry(preferenceName, preferenceValue, null);
        }

        /// <summary>
        /// This function allows a setting to be saved to the Teamcenter registry key.
        /// </summary>
        /// <param name="preferenceName">Defines the name of the value within the Teamcenter key that should be saved.</param>
        /// <param name="preferenceValue">Defines the value of the value within the Teamcenter key that should be saved.</param>
        /// <returns>Returns true if successful</returns>
        public static bool SaveToRegistry(string preferenceName, int preferenceValue, MySysIO.ErrorEventHandler ErrorHandler)
        {
            if (!OpenRegistryKey())
            {
                CreateRegistryKey();
            }
            try
            {
                if (TeamcenterRegistryKey == null)
                {
                    return false;
                }
                TeamcenterRegistryKey.SetValue(preferenceName, preferenceValue);
            }
            catch
            {
                return false;
            }
            finally
            {
                CloseRegistryKey();
            }
            return true;
        }

        #endregion
    }

    #region Teamcenter Item Helper Classes

    /// <summary>
    /// The TeamcenterItem class represents an item (and/or revision of item) from Teamcenter.
    /// </summary>
    public class TeamcenterItem
    {
        /// <summary>
        /// Accessor to grab the Item Name
        /// </summary>
        public string ItemName;
        /// <summary>
        /// Accessor to grab the Item Revision
        /// </summary>
        public string ItemRevision;
        /// <summary>
        /// Accessor to grab the Item UID
        /// </summary>
        public string ItemUID;
        /// <summary>
        /// Accessor to grab the Item Revision UID
        /// </summary>
        public string ItemRevisionUID;

        /// <summary>
        /// This is the constructor which parses the connection string to set the ItemName, ItemRevision, ItemUID, and ItemRevisionUID fields of the object.
        /// </summary>
        /// <param name="TeamcenterConnectionString">The connection string to parse</param>
        public TeamcenterItem(string TeamcenterConnectionString)
        {
            // Every field starts empty rather than null, so a missing key still yields an empty
            // string to callers and to ToReadableString.
            ItemName = String.Empty;
            ItemRevision = String.Empty;
            ItemUID = String.Empty;
            ItemRevisionUID = String.Empty;
            // Split uses one space, so a quoted name such as PN='My Part' arrives as two tokens,
            // "PN='My" and "Part'", and is joined again below. Runs of two spaces yield empty
            // tokens, which match no prefix and are skipped.
            string[] ConnectionPair = TeamcenterConnectionString.Split(' ');
            for (int i = 0; i < ConnectionPair.Length; i++)
            {
                string sToken = ConnectionPair[i];
                // Tokens are matched by case-sensitive prefix. A token with an unknown prefix
                // leaves every field unchanged, and a repeated prefix overwrites the earlier
                // value.
                if (sToken.StartsWith("PN="))
                {
                    ItemName = sToken.Substring(3);
					// A leading quote means the name may continue across later tokens. Each later
					// token is appended after one space until a token ending in a quote is found.
					// Example: "PN='Wing Spar Left' PRN=B" gives ItemName "Wing Spar Left".
					if (ItemName.StartsWith("'"))
					{
						ItemName = ItemName.Substring(1);
						bool closed = ItemName.EndsWith("'");
						if (closed)
						{
							ItemName = ItemName.Substring(0, ItemName.Length - 1);
						}
						// When no closing quote is found, every remaining token is joined into the
						// name. The outer loop then ends because i has reached the last index.
						while (!closed && i + 1 < ConnectionPair.Length)
						{
							// The index is advanced inside the inner loop, so the tokens used for
							// the name are not examined again as PRN=, PH= or PRH= by the outer
							// loop.
							sToken = ConnectionPair[++i];
							if (sToken.EndsWith("'"))
							{
								ItemName = ItemName + " " + sToken.Substring(0, sToken.Length - 1);
								break;
							}
							else
							{
								ItemName = ItemName + " " + sToken;
							}
						}
					}
                }
                else if (sToken.StartsWith("PRN="))
                {
                    ItemRevision = sToken.Substring(4);
                }
                else if (sToken.StartsWith("PH="))
                {
                    ItemUID = sToken.Substring(3);
                }
                else if (sToken.StartsWith("PRH="))
                {
                    ItemRevisionUID = sToken.Substring(4);
                }


                // Parsing stops as soon as name, revision and both UIDs hold visible text.
                if(!TeamcenterUtilities.IsNullEmptyOrSpaces(ItemName) &&
                !TeamcenterUtilities.IsNullEmptyOrSpaces(ItemRevision) &&
                !TeamcenterUtilities.IsNullEmptyOrSpaces(ItemUID) &&
                !TeamcenterUtilities.IsNullEmptyOrSpaces(ItemRevisionUID))
                    break;
            }
        }

        /// <summary>
        /// This function can be used to convert the item to a readable string value
        /// </summary>
        /// <returns>The string of the format "Item: TEMP-ITEM, Revision: A"</returns>
        public string ToReadableString()
        {
            // The text goes through the locale formatter, so the label words may be translated
            // while ItemName and ItemRevision are inserted as they are.
            return Melmedex.Core.Locale.Message.Format("Item: {0}, Revision: {1}", ItemName, ItemRevision);
        }
    }
    #endregion //Teamcenter Item Helper Classes
}
